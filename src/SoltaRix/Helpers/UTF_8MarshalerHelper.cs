using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

namespace SoltaRix.Helpers
{
    public class UTF_8MarshalerHelper : ICustomMarshaler
    {
        /// <summary>
        /// One shared instance is returned for every cookie, so this class must hold no per-call
        /// state.
        /// </summary>
        static UTF_8MarshalerHelper instance = new UTF_8MarshalerHelper();
        public void CleanUpManagedData(object managedObj)
        {

        }

        /// <summary> 
        /// This method is called by interop to perform any marshalling clean up required, where the libary allocates memory for the unmanaged type 
        /// </summary> 
        public void CleanUpNativeData(IntPtr pNativeData)
        {
            // The buffer comes from AllocHGlobal in MarshalManagedToNative, so it has to be freed
            // with FreeHGlobal.
            Marshal.FreeHGlobal(pNativeData);
        }

        /// <summary> 
        /// This method is called by interop to determine the size of the native type. -1 is returned as the size is not fixed. 
        /// </summary> 
        public int GetNativeDataSize()
        {
            // The size is -1 because the encoded length varies per string.
            return -1;
        }

        /// <summary> 
        /// This method is called by interop to convert the T (C#) type to the native type 
        /// </summary> 
        public IntPtr MarshalManagedToNative(object managedObj)
        {
            if (managedObj == null)
                return IntPtr.Zero;

            // Only strings are accepted; any other type throws.
            if (!(managedObj is string))
                throw new InvalidOperationException();

            // The managed string is encoded as UTF8 into a byte buffer and a null terminator (\0) is appended. 
            byte[] sourceBytes = Encoding.UTF8.GetBytes(managedObj as string);
            // One extra byte is reserved for the terminating zero; for example, "é" encodes to 2
            // bytes, giving a 3-byte buffer.
            IntPtr sourcePtr = Marshal.AllocHGlobal(sourceBytes.Length + 1);
            Marshal.Copy(sourceBytes, 0, sourcePtr, sourceBytes.Length);
            Marshal.WriteByte(sourcePtr, sourceBytes.Length, 0);
            return sourcePtr;
        }

        /// <summary> 
        /// This method is called by interop to convert from the native type to the .NET (C#) type 
        /// </summary> 
        public object MarshalNativeToManaged(IntPtr pNativeData)
        {
            if (pNativeData == IntPtr.Zero)
                return null;

            // This is the marshalling part. The char* from the C library is 
            // current unmanaged memory, so we walk until we find the 0 (null terminator)
            // reallocating a list of bytes as we go, creating a 'copy' 
            List<byte> bytes = new List<byte>();
            int index = 0;
            // This reads until the first zero byte, so the native buffer must be zero-terminated.
            while (true)
            {
                byte bChar = Marshal.ReadByte(pNativeData, index);
                if (bChar == 0)
                {
                    // we are done
                    break;
                }

                bytes.Add(bChar);
                index++;
            }

            // Bytes are decoded together at the end so that multi-byte UTF-8 characters stay
            // intact.
            string utf8String = Encoding.UTF8.GetString(bytes.ToArray(), 0, bytes.Count);
            return utf8String;
        }


        /// <summary> 
        /// This method is automatically called by the interop layer 
        /// </summary> 
        public static ICustomMarshaler GetInstance(string cookie)
        {
            return instance;
        }
    }
}
