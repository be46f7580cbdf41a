using System.Collections.Generic;
using System.Linq;
using Com.BelroNex.Elements;
using Xunit;

namespace GET.Tests.BelroNex
{
    public class ElementsTests
    {
        [Fact]
        public void ComboBoxElementsSortByAscendingKey()
        {
            var items = new List<ComboBoxElement> { new ComboBoxElement("b", 2), new ComboBoxElement("c", 3), new ComboBoxElement("a", 1) };
            items.Sort();
            Assert.Equal(new[] { "a", "b", "c" }, items.Select(i => i.Key));
        }
    }
}
