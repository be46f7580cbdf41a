using System;
using System.Collections.Generic;
using System.Linq;

namespace Com.Sydevan.GET.ClientApp.Executors
{
    /// <summary>
    /// One path of a path expression: the names of the relations followed in turn. An expression
    /// holds one or more paths separated by '|', each written as its steps separated by '>'
    /// ("P2P>MEMBERSHIP"); an empty expression is one empty path (any relation).
    /// </summary>
    public class Path : List<string>
    {
        public Path(IEnumerable<string> steps) : base(steps) { }

        public static IEnumerable<Path> CreatePaths(string expression)
        {
            return (expression ?? string.Empty).Split('|')
                .Select(p => new Path(p.Split('>').Select(s => s.Trim()).Where(s => s.Length > 0)))
                .ToList();
        }

        public override string ToString()
        {
            return string.Join(">", this.ToArray());
        }
    }
}
