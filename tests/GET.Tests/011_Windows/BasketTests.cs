using System.IO;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.ClientApp;
using Com.Sydevan.GET.ClientApp.Windows;
using GET.Tests.BusinessLayer;
using Xunit;

namespace GET.Tests.Windows
{
    [Collection("GETServer")]
    public class BasketTests
    {
        [Fact]
        public void TheBasketSavesEachChangeToItsPoolFileAndRestoresFromIt()
        {
            string file = Path.GetTempFileName();
            EntityPool saved = new EntityPool();
            saved.Append(TestDictionary.NewCompany(1, "A", 1));
            Assert.True(saved.SaveToFile(file, false));

            // the table's default columns read the user settings
            SignedIn.LoadWindowSettings();
            BasketWindow basket = new BasketWindow();
            Assert.True(basket.LoadPool(file, true, false));
            Assert.Equal(1, basket.AddManyEntities(new[] { TestDictionary.NewCompany(1, "A", 1), TestDictionary.NewCompany(2, "B", 2) }));
            basket.RemoveEntities(new[] { TestDictionary.NewCompany(1, "A", 1) });

            BasketWindow restored = new BasketWindow();
            Assert.True(restored.LoadPool(file, true, false));
            Assert.Equal(new[] { 2 }, restored.Entities.Cast<BOEntity>().Select(e => e.ID));
            File.Delete(file);
        }
    }
}
