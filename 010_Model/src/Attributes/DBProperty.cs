using System;

namespace Model.Attributes
{
    /* Deze class maakt een nieuwe attribute aan zodat het programma kan
     * zien of het een dbProperty is. 
     * 
     * In deze attribute kun je de naam in de database invullen.
     */
    
    // Hiermee geef ik aan dat dit attribuut type gebruikt mag worden bij properties
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)] 
    public class DBProperty : Attribute
    {
        public String Name { get; private set; }
        
        public DBProperty()
        {
            // Used without an argument, Name is an empty string, not null; only passing null to
            // the other constructor leaves it null.
            Name = "";
        }

        public DBProperty(string name)
        {
            Name = name;
        }
    }
}
