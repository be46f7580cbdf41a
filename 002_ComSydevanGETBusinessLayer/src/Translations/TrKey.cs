/*
 * Translation key whose equality and hash code depend only on ID, so two keys with equal IDs but
 * different names count as the same key.
 */
namespace Com.Sydevan.GET.BusinessLayer.Translations
{
    public class TrKey
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return string.Format("[{0}] {1}", ID, Name);
        }

        public override int GetHashCode()
        {
            return this.ID.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // This is an exact type check, so an instance of a subclass is never equal.
            if (obj == null || (obj.GetType() != typeof(TrKey)))
                return false;

            return (this.ID == (obj as TrKey).ID);
        }
    }
}
