/*
 * Checks how AlertDetailsTools formats alert values: a list value is split on semicolons into one
 * entry per item, and an enum value given without a type name throws ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using Com.Sydevan.GET.ClientComponents;
using Xunit;

namespace GET.Tests.ClientComponents
{
    public class AlertDetailsToolsTests
    {
        [Fact]
        public void ListValueGivesOneFormattedValuePerItem()
        {
            List<string> values = new List<string>();
            AlertDetailsTools.GetFormattedValue("FR;BE;LU", "list", ref values);
            Assert.Equal(new[] { "FR", "BE", "LU" }, values);
        }

        [Fact]
        public void EnumValueWithoutTypeNameIsRefused()
        {
            Assert.Throws<ArgumentNullException>(() => AlertDetailsTools.GetSingleFormattedValue("3", "enum"));
        }
    }
}
