using System;
using System.IO;
using System.Linq;
using System.Xml;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.Encryption;
using Com.Sydevan.GET.BusinessLayer.Security;
using Xunit;

namespace GET.Tests.BusinessLayer
{
    public class BusinessLayerTests
    {
        [Fact]
        public void DataResponseOfBOsRoundTripsThroughXml()
        {
            var bos = new BO[] { TestDictionary.NewCompany(1, "Acme", 12.5), TestDictionary.NewCompany(2, "Zeta", 3) };
            var sent = new DataResponse<ArrayContainer<BO>>(ResponseStatus.Ok, ResponseIsolationStatus.Accepted,
                new ArrayContainer<BO>(bos), TimeSpan.FromSeconds(2), "done", 0, false, null);

            var sw = new StringWriter();
            using (var w = XmlWriter.Create(sw))
            {
                w.WriteStartElement("Response");
                sent.WriteXml(w);
                w.WriteEndElement();
            }
            var back = new DataResponse<ArrayContainer<BO>>();
            using (var r = XmlReader.Create(new StringReader(sw.ToString())))
            {
                r.MoveToContent();
                back.ReadXml(r);
            }

            Assert.Equal(ResponseStatus.NoError, back.Status);
            Assert.Equal("done", back.Message);
            Assert.Equal(new[] { 1, 2 }, back.Content.Array.Select(b => b.ID));
            Assert.All(back.Content.Array, b => Assert.Equal("Company", ((BOEntity)b).Type.Name));
            Assert.Equal("Zeta", back.Content.Array[1]["Name"]);
            Assert.Equal(12.5, back.Content.Array[0]["Turnover"]);
        }

        [Fact]
        public void ARelationWithoutPropertiesAfterOneWithThemIsReadBack()
        {
            BOEntity acme = TestDictionary.NewCompany(1, "Acme", 1), zeta = TestDictionary.NewCompany(2, "Zeta", 2);
            BORelationDef owns = BODictionary.GetRelationDef("Owns");
            var first = new BORelation(owns, 7, acme, zeta);
            first["Share"] = 0.5;
            var rels = new[] { first, new BORelation(owns, 8, zeta, acme) };

            var sw = new StringWriter();
            using (var w = XmlWriter.Create(sw))
            {
                w.WriteStartElement("Relations");
                new ArrayContainer<BORelation>(rels).WriteXml(w);
                w.WriteEndElement();
            }
            var back = new ArrayContainer<BORelation>();
            using (var r = XmlReader.Create(new StringReader(sw.ToString())))
            {
                r.MoveToContent();
                back.ReadXml(r);
            }

            Assert.Equal(new[] { 7, 8 }, back.Array.Select(b => b.ID));
            Assert.Equal(0.5, back.Array[0]["Share"]);
        }

        [Fact]
        public void SearchFilterSurvivesItsSerialisation()
        {
            var company = TestDictionary.Company;
            var filter = new BOFilter(company);
            filter.RootCondition = new BOBooleanFilterNode(
                new BOAtomicFilterNode(company.Properties["Name"], AtomicOperatorEnum.BeginsWith, "Ac"),
                new BOAtomicFilterNode(company.Properties["Turnover"], AtomicOperatorEnum.Greater, 10.0),
                CombinationOperatorEnum.And);
            filter.AddSort(company.Properties["Turnover"], SortDirection.Descending);
            filter.TopRecords = 50;

            var back = BOFilter.FromXml<BOFilter>(filter.AsXml());

            Assert.Equal(filter.ToString(), back.ToString());
            Assert.True(back.Match(TestDictionary.NewCompany(1, "Acme", 12.5)));
            Assert.False(back.Match(TestDictionary.NewCompany(2, "Acme", 3)));
        }

        [Fact]
        public void ACopyOfAFilterKeepsItsSortsWithoutATopLimit()
        {
            var company = TestDictionary.Company;
            var filter = new BOFilter(company);
            filter.AddSort(company.Properties["Turnover"], SortDirection.Descending);

            var copy = BOFilter.CreateCopy(filter);

            Assert.Equal(new[] { "Turnover" }, copy.Sorts.Select(s => s.SortProperty.Name));
            Assert.Equal(SortDirection.Descending, copy.Sorts.Single().SortDirection);
        }

        [Fact]
        public void ASelectionOfEntitiesOfTwoTypesIsHybridAndHasNoType()
        {
            var person = new BOEntityDef("Person", "$ID$", new BOPropertyDefList(), new BOKPICategory("root"), false, false);
            var selection = new BOList(new BO[] { TestDictionary.NewCompany(1, "Acme", 1), new BOEntity(person, 2) });

            Assert.True(selection.IsHybrid);
            Assert.Null(selection.Type);
            Assert.False(new BOList(new BO[] { TestDictionary.NewCompany(1, "Acme", 1), TestDictionary.NewCompany(2, "Zeta", 2) }).IsHybrid);
        }

        [Fact]
        public void AesEncryptionRoundTrips()
        {
            string text = string.Concat(Enumerable.Repeat("Société générale 42; ", 20));
            var aes = new AESEnc("pass phrase", "salt value");
            string cipher = aes.Encrypt(text);

            Assert.NotEqual(text, cipher);
            Assert.Equal(text, aes.Decrypt(cipher));
            Assert.Equal(1234, CryptEngine.Decrypt(CryptEngine.Encrypt(1234), typeof(int)));
        }

        [Fact]
        public void DataRightsLettersRoundTrip()
        {
            Assert.Equal("LD", DataRights.RightsEnumToString(DataRights.RightsStringToEnum("dl")));
            Assert.Equal("CRK", DataRights.RightsEnumToString(DataRights.RightsStringToEnum("KRC")));
        }
    }
}
