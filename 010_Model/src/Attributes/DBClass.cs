using System;

namespace Model.Attributes
{
    /// <summary>
    /// Deze class maakt een nieuwe attribute aan zodat het programma kan
    /// zien of het een dbClass is.
    /// 
    /// In deze attribute kun je de naam in de database invullen.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)] // Hiermee geef ik aan dat dit attribuut type gebruikt mag worden bij het class
    public class DBClass : Attribute
    {
        public String Name { get; private set; }

        /// <summary>
        /// There is no parameterless constructor, so every class marker must give a name; null is
        /// stored unchanged.
        /// </summary>
        public DBClass(string name)
        {
            Name = name;
        }
    }
}
