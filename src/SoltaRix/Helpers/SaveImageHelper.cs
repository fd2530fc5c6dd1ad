/*
 * Keeps a shared, lock-guarded list of image paths being saved, so other code can ask whether any
 * save is still running. Also offers a recursive search of a WPF visual tree for elements of a
 * given type and name.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace SoltaRix.Helpers
{
    public static class SaveImageHelper
    {
        public static List<string> SavingImageList = new List<string>();
        public static object SavingImageLockObject = new object();

        public static void AddSaveImage(string imagePath)
        {
            lock (SavingImageLockObject)
            {
                SavingImageList.Add(imagePath);
            }
        }

        public static void RemoveSaveImage(string imagePath)
        {
            lock (SavingImageLockObject)
            {
                // Only the first matching entry is removed, so a path added twice needs two
                // removals before IsSaving turns false.
                if (SavingImageList.Contains(imagePath)) SavingImageList.Remove(imagePath);
            }
        }

        public static bool IsSaving()
        {
            return SavingImageList.Count > 0;
        }

        /// <summary> 
        /// 寻找指定类型的子元素
        /// </summary> 
        public static List<T> GetChildObjects<T>(DependencyObject obj, string name) where T : FrameworkElement
        {
            DependencyObject child;
            List<T> childList = new List<T>();
            // Searches depth-first: each child is checked, then its own descendants, so matches
            // come in pre-order. An empty or null name matches every T.
            for (int i = 0; i <= VisualTreeHelper.GetChildrenCount(obj) - 1; i++)
            {
                child = VisualTreeHelper.GetChild(obj, i);
                if (child is T && (((T)child).Name == name || string.IsNullOrEmpty(name)))
                {
                    childList.Add((T)child);
                }
                childList.AddRange(GetChildObjects<T>(child, name));
            }
            return childList;
        }
    }
}
