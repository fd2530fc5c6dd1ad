/*
 * Creates copies of object graphs in four ways. DeepCopyClass and CopyOjbect build the target with
 * a parameterless constructor and refill IList contents. They then walk the public members,
 * cloning ICloneable values and calling themselves recursively for the rest. DeepCopy<T> copies
 * every instance field, public or not, and handles strings, value types and arrays itself.
 * DeepCopyByBin round-trips the object through BinaryFormatter in memory. The methods share no
 * state, and the recursive copiers need an acyclic graph because nothing tracks objects already
 * copied.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;


namespace SoltaRix.Helpers
{
    public class ClassHelper
    {

        public static object DeepCopyClass(object obj)
        {
            // Value types are returned unchanged. A reference type needs a public parameterless
            // constructor or Activator.CreateInstance throws, so strings and arrays must not reach
            // that call.
            if (obj == null) return null;
            object objForCopy;
            Type type = obj.GetType();
            if (type.IsValueType)
            {
                objForCopy = obj;
            }
            else
            {
                objForCopy = Activator.CreateInstance(type);
                // List items are copied in source order before the member walk. Because string
                // implements ICloneable, string items and members take the Clone branch and never
                // reach the constructor call.
                if (obj is System.Collections.IList)
                {
                    foreach (var item in (System.Collections.IList)obj)
                    {
                        ((System.Collections.IList)objForCopy).Add(item is ICloneable ? (item as ICloneable).Clone() : DeepCopyClass(item));
                    }
                }

                //获取类的属性信息
                var memebers = obj.GetType().GetMembers();
                foreach (var mem in memebers)
                {
                    //字段赋值
                    if (mem.MemberType == MemberTypes.Field && !((FieldInfo)mem).IsStatic)
                    {
                        var field = (FieldInfo)mem;
                        object filedValue = field.GetValue(obj);
                        if (filedValue is ICloneable)
                        {
                            field.SetValue(objForCopy, (filedValue as ICloneable).Clone());
                        }
                        else
                        {
                            field.SetValue(objForCopy, DeepCopyClass(filedValue));
                        }
                    }
                    else if (mem.MemberType == MemberTypes.Property)
                    {
                        var property = (PropertyInfo)mem;
                        // Only properties with a public, non-static setter and no index parameters
                        // are copied. Getter-only properties and indexers, such as a list's Item,
                        // are skipped.
                        var method = property.GetSetMethod(false);
                        if (method != null && !method.IsStatic && property.GetIndexParameters().Length == 0)
                        {

                            //字段赋值
                            object filedValue = property.GetValue(obj, null);
                            if (filedValue is ICloneable)
                            {
                                property.SetValue(objForCopy, (filedValue as ICloneable).Clone(), null);
                            }
                            else
                            {
                                property.SetValue(objForCopy, DeepCopyClass(filedValue), null);
                            }

                        }
                    }
                }
            }
            return objForCopy;
        }


        public static T DeepCopy<T>(T obj)
        {
            if (obj == null) return obj;
            // Strings and value types are returned as they are. Every other value goes on to be
            // rebuilt.
            if (obj is string || obj.GetType().IsValueType) return obj;
            // Clone gives a shallow copy. For one-dimensional arrays, each element from lower to
            // upper bound is then replaced by its own deep copy, while arrays of higher rank keep
            // the shallow clone's elements.
            if (obj is Array)
            {
                Array array = (Array)((Array)(object)obj).Clone();
                if (array.Rank == 1)
                {
                    for (int i = array.GetLowerBound(0); i <= array.GetUpperBound(0); i++)
                    {
                        array.SetValue(DeepCopy(array.GetValue(i)), i);
                    }
                }
                return (T)(object)array;
            }
            // The runtime type needs a parameterless constructor. Each instance field, private
            // ones and auto-property backing fields included, is copied recursively, though
            // GetFields on the runtime type does not return private fields declared in base
            // classes.
            object retval = Activator.CreateInstance(obj.GetType());
            FieldInfo[] fields = obj.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (var field in fields)
            {
                field.SetValue(retval, DeepCopy(field.GetValue(obj)));
            }
            return (T)retval;
        }

        public static T DeepCopyByBin<T>(T obj)
        {
            object retval;
            using (MemoryStream ms = new MemoryStream())
            {

                // Every object in the graph must be serializable for BinaryFormatter.
                BinaryFormatter bf = new BinaryFormatter();

                //序列化成流
                bf.Serialize(ms, obj);
                // Rewinding is required so Deserialize reads from the first byte that Serialize
                // wrote.
                ms.Seek(0, SeekOrigin.Begin);
                //反序列化成对象
                retval = bf.Deserialize(ms);
                ms.Close();
            }
            return (T)retval;
        }

        /// <summary> 
        /// 复制一个对象 
        /// </summary> 
        /// <param name="obj">源对象</param> 
        /// <returns>目标对象</returns> 
        public static object CopyOjbect(object obj)
        {
            if (obj == null) return null;
            object objForCopy;
            Type type = obj.GetType();
            if (type.IsValueType)
            {
                objForCopy = obj;
            }
            else
            {
                // This follows the same list handling and property rules as DeepCopyClass, but
                // public fields are not copied. A value held only in a field therefore keeps
                // whatever the constructor set.
                objForCopy = Activator.CreateInstance(type);
                if (obj is System.Collections.IList)
                {
                    foreach (var item in (System.Collections.IList)obj)
                    {
                        ((System.Collections.IList)objForCopy).Add(item is ICloneable ? (item as ICloneable).Clone() : CopyOjbect(item));
                    }
                }
                //获取类的属性信息 
                var memebers = obj.GetType().GetMembers();
                foreach (var mem in memebers)
                {

                    if (mem.MemberType == MemberTypes.Property)
                    {
                        var property = (PropertyInfo)mem;
                        var method = property.GetSetMethod(false);
                        if (method != null && !method.IsStatic && property.GetIndexParameters().Length == 0)
                        {

                            //字段赋值 
                            object filedValue = property.GetValue(obj, null);
                            if (filedValue is ICloneable)
                            {
                                property.SetValue(objForCopy, (filedValue as ICloneable).Clone(), null);
                            }
                            else property.SetValue(objForCopy, CopyOjbect(filedValue), null);
                        }
                    }
                }
            }
            return objForCopy;
        }
    }
}
