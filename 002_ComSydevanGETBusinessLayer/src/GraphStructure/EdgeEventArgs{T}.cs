using System;


namespace Com.Sydevan.GET.BusinessLayer.GraphStructure
{
    /// <summary>
    /// Класса-наследник для генерации нового пользовательского события,
    /// содержащего в себе только ссылку на изменившийся объект. 
    /// </summary>
    public class EdgeEventArgs<T> : EdgeEventArgs where T : INetEdge
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="edge">Измененный/переданный объект.</param>
        public EdgeEventArgs(T edge) : base(edge) { }

        /// <summary>
        /// Изменённый объект.
        /// </summary>
        public new T Edge
        {
            get
            {
                // The cast cannot fail for an edge set by this class's constructor, which only
                // accepts T; a null edge casts to null when T is a reference type.
                return (T)base.Edge;
            }
        }

        /// <summary>
        /// Строковое представление изменённого объекта.
        /// </summary>
        /// <returns>Строка, сформированная ID объекта.</returns>
        public override string ToString()
        {
            // Reads the base class's edge field directly, so a missing edge gives "No edge"
            // instead of a dereference failure.
            if (edge == null)
            {
                return "No edge";
            }
            else
            {
                return String.Format("Edge ID {0}", this.edge.ID);
            }
        }
    }
}
