/*
 * Internal generic interface exposing a read-only typed payload and an integer identifier.
 */
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Com.Sydevan.GET.BusinessLayer.GraphStructure
{
    internal interface IData<T>
    {
        T Data
        {
            get;
        }

        int ID
        {
            get;
        }
    }
}
