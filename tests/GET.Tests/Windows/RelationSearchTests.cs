using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.Windows;
using GET.Tests.GETServer;
using Xunit;

namespace GET.Tests.Windows
{
    [Collection("GETServer")]
    public class RelationSearchTests
    {
        readonly StandIn server;

        public RelationSearchTests(StandIn server)
        {
            this.server = server;
        }

        sealed class Fixed : IFilterControl
        {
            public Fixed(BOFilter f) { Filter = f; }
            public BOFilter Filter { get; private set; }
            public void Reset() { }
            public bool IsAdvanced { get; set; }
        }

        static BOFilter Where(BODef def, string property, AtomicOperatorEnum op, object value)
        {
            return new BOFilter(def, new BOAtomicFilterNode(def.Properties[property], op, new[] { value }));
        }

        [Fact]
        public void SearchSendsTheLinkParentAndChildFiltersAsOneRelationFilter()
        {
            server.SignIn();
            SignedIn.LoadWindowSettings();
            BORelationDef legal = BODictionary.GetRelationDef("Legal Link");
            RelationSearchWindow window = new RelationSearchWindow(legal, true);
            window.Show();

            // the expert window's own link form takes the share (a Float from 0 to 1) with two decimals, stepping by 0.01
            object expertForm = typeof(RelationSearchWindow).GetField("_relationPanel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
            NumericUpDown expertShare = (NumericUpDown)expertForm.GetType().GetMethod("CreateValueControl", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(expertForm, new object[] { legal.Properties["SHARE"], AtomicOperatorEnum.GreaterOrEqual });
            expertShare.Value = 0.5m;
            Assert.Equal("0.50", expertShare.Text);
            expertShare.UpButton();
            Assert.Equal(0.51m, expertShare.Value);

            Set(window, "_relationPanel", Where(legal, "SHARE", AtomicOperatorEnum.GreaterOrEqual, 0.2));
            Set(window, "_parentEntityPanel", Where(legal.SrcType, "COUNTRY", AtomicOperatorEnum.Equal, "AA"));
            Set(window, "_childentityPanel", Where(legal.DestType, "COUNTRY", AtomicOperatorEnum.Equal, "CC"));

            // the result tree (RelationTreeViewControl) is internal to 011: its Relations are read by reflection
            object results = typeof(RelationSearchWindow).GetField("tcRelations", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
            Func<BORelationList> relations = () => (BORelationList)results.GetType().GetProperty("Relations").GetValue(results);
            SignedIn.OnUIThread(() =>
            {
                typeof(RelationSearchWindow).GetMethod("SearchButtonClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { null, EventArgs.Empty });
                SignedIn.PumpUntil(() => relations() != null && relations().Count > 0, 30);
            });

            // 3 -> 1 (0.6) has a child in AA, 2 -> 5 (0.3) a parent in BB: only 1 -> 4 (1.0) matches all three filters
            Assert.Equal(new[] { 102 }, relations().Cast<BORelation>().Select(r => r.ID));
            window.Close();

            // the link's own form (UI.Filters.xml), as the window builds it, takes the share as a number within its type's
            // bounds (0..1); Clear, or emptying the box, leaves it blank and the share out of the search
            Control form = (Control)Activator.CreateInstance(typeof(UIFormFilter).Assembly.GetType("Com.Sydevan.GET.ClientApp.Controls.DynamicFormPanel"),
                new UIFormFilter(legal.Name, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config", "UI.Filters.xml")), false);
            NullableNumericUpDown share = SignedIn.All(form).OfType<NullableNumericUpDown>().Single();
            share.Text = "5";
            Assert.Equal(1m, share.Value);
            ((IFilterControl)form).Reset();
            Assert.Equal("", share.Text);
            Assert.True(((IFilterControl)form).Filter.IsEmpty);
            share.Text = "0.5";
            share.Text = "";
            Assert.True(((IFilterControl)form).Filter.IsEmpty);
            // 0.3 typed in the blank box, then its up arrow clicked without leaving it, steps from the typed 0.3
            SignedIn.All(share).OfType<TextBox>().Single().Text = "0.3";
            share.UpButton();
            Assert.Equal(0.31m, share.Value);
        }

        static void Set(RelationSearchWindow window, string field, BOFilter filter)
        {
            typeof(RelationSearchWindow).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(window, new Fixed(filter));
        }
    }
}
