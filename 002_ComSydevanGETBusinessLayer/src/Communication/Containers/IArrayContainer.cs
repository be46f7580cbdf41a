using System;
using System.Xml.Serialization;

namespace Com.Sydevan.GET.BusinessLayer.Communication.Containers
{
    /// <summary>
    /// Container Interface to be implemented by all array containers
    /// </summary>
    /// <typeparam name="T">Type of array element </typeparam>
    public interface IArrayContainer<T>
    {
        Int32 Length
        {
            get;
        }

        T[] Array
        {
            get;
        }
    }


}
