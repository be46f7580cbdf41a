/*
 * Checks that a BasketWindow keeps its entity pool in a file: first through a temporary pool file
 * shared by two windows, then over a full sign-out and sign-in of the frame, where the basket file
 * lives in the configuration folder.
 */
using System.IO;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Windows;
using GET.Tests.BusinessLayer;
using GET.Tests.Start;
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
            // The pool file starts with company 1, so the basket below loads a non-empty pool.
            Assert.True(saved.SaveToFile(file, false));

            // the table's default columns read the user settings
            SignedIn.LoadWindowSettings();
            BasketWindow basket = new BasketWindow();
            // After this load, each add and remove is written back to the same file, which the
            // second window reads.
            Assert.True(basket.LoadPool(file, true, false));
            // Company 1 is already in the pool, so only company 2 is added and the count returned
            // is 1.
            Assert.Equal(1, basket.AddManyEntities(new[] { TestDictionary.NewCompany(1, "A", 1), TestDictionary.NewCompany(2, "B", 2) }));
            // Removing company 1 leaves only company 2 in the file.
            basket.RemoveEntities(new[] { TestDictionary.NewCompany(1, "A", 1) });

            BasketWindow restored = new BasketWindow();
            Assert.True(restored.LoadPool(file, true, false));
            Assert.Equal(new[] { 2 }, restored.Entities.Cast<BOEntity>().Select(e => e.ID));
            File.Delete(file);
        }

        [Fact]
        public void TheBasketSavedInOneSessionIsBackAfterASignOutAndASignIn()
        {
            StartTests.SignedIn("alice", (fw, file) =>
            {
                string saved = Path.Combine(ClientSettings.ConfigurationPath, "basket.bsk");
                try
                {
                    // To basket, as a row's context menu gives the task
                    Reflect.Call(fw, "ContextTaskToBasket", null, new BOList(new BOEntity(BODictionary.GetEntityDef("Company"), 1)), null, fw.frameworkDockPanel);
                    // The frame's basket window is private, read by reflection.
                    BasketWindow basket = (BasketWindow)typeof(FrameworkWindow).GetField("_basketWindow", Reflect.Any).GetValue(fw);
                    int[] kept = basket.Entities.Cast<BOEntity>().Select(e => e.ID).ToArray();
                    Assert.Contains(1, kept);

                    Reflect.Call(fw, "DisconnectUser");
                    // Sign-out empties the basket; the following sign-in must bring back the same
                    // ids in the same order.
                    Assert.Empty(basket.Entities);
                    StartTests.SignIn(fw, "alice");
                    Assert.Equal(kept, basket.Entities.Cast<BOEntity>().Select(e => e.ID));
                }
                finally
                {
                    // Signing out and deleting the file leaves the next tests with an empty
                    // basket.
                    Reflect.Call(fw, "DisconnectUser");
                    File.Delete(saved);
                }
            });
        }
    }
}
