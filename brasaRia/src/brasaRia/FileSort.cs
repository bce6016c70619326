/*
 * Compares two FileInfo objects by the one property chosen at construction, for non-generic sorts
 * such as ArrayList.Sort or Array.Sort that take an IComparer. Smaller values, or earlier times,
 * sort first.
 */
using System;
using System.Collections;
using System.IO;

namespace brasaRia
{
    /// <summary>
    /// 按 FileOrder 指定的属性对 FileInfo 升序排序
    /// </summary>
    public class FileSort : IComparer
    {
        private FileOrder order;

        public FileSort(FileOrder order)
        {
            this.order = order;
        }

        public int Compare(object x, object y)
        {
            // Arguments that are not FileInfo throw InvalidCastException.
            FileInfo a = (FileInfo)x;
            FileInfo b = (FileInfo)y;
            switch (order)
            {
                case FileOrder.Length: return a.Length.CompareTo(b.Length);
                case FileOrder.Extension: return string.Compare(a.Extension, b.Extension);
                case FileOrder.CreationTime: return a.CreationTime.CompareTo(b.CreationTime);
                case FileOrder.LastAccessTime: return a.LastAccessTime.CompareTo(b.LastAccessTime);
                case FileOrder.LastWriteTime: return a.LastWriteTime.CompareTo(b.LastWriteTime);
                // Any other FileOrder value falls back to name order, using string.Compare, which
                // depends on the current culture and treats case as significant.
                default: return string.Compare(a.Name, b.Name);
            }
        }
    }
}
