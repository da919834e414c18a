/*
 * These tests check the repository rules in a per-user store. AddOrUpdate replaces a row that has
 * the same Id and numbers a row without an Id one above the highest. Deleting or changing a
 * favourite clears a row's synced flag until it is set again. Each test initialises for a user
 * name of its own before resolving a repository.
 */
using System.Linq;
using DallaVik.Data.Entities;
using DallaVik.DataAccess.Interfaces;
using Xunit;

namespace DallaVik.Tests
{
    [Collection("App")]
    public class RepositoryRuleTests
    {
        [Fact]
        public void AddOrUpdate_replaces_the_row_with_the_same_key_and_numbers_new_rows_after_the_highest()
        {
            TestApp.InitializeForUser("upsert-user");
            var quotes = TestApp.Resolve<IQuoteRepository>();

            // Both writes use Id 5, so the second replaces the first. The new row gets 6, which is
            // one above the highest Id, and two rows remain.
            quotes.AddOrUpdate(new Quote { Id = 5, Text = "first" });
            quotes.AddOrUpdate(new Quote { Id = 5, Text = "second" });
            var added = quotes.AddOrUpdate(new Quote { Text = "new" });

            Assert.Equal("second", quotes.GetById(5).Text);
            Assert.Equal(6, added.Id);
            Assert.Equal(2, quotes.GetAll().Count());
        }

        [Fact]
        public void A_deleted_row_stays_unsynced_until_marked_synced()
        {
            TestApp.InitializeForUser("flags-user");
            var data = TestApp.Resolve<IMeasurementDataRepository>();
            // The row starts synced, so it can appear in the unsynced list only because of
            // SetIsDeleted.
            data.AddOrUpdate(new MeasurementData { Id = 1, Value = 4, IsSynced = true });

            data.SetIsDeleted(1, true);
            Assert.True(data.GetById(1).IsDeleted);
            Assert.Equal(new[] { 1 }, data.GetAllUnsyncedData().Select(a => a.Id));

            data.SetIsSynced(1, true);
            Assert.Empty(data.GetAllUnsyncedData());
        }

        [Fact]
        public void Unfavouriting_clears_the_favourite_date_and_drops_it_from_favourites()
        {
            TestApp.InitializeForUser("favourite-rule-user");
            var quotes = TestApp.Resolve<IQuoteRepository>();
            quotes.AddOrUpdateMany(new[] { new Quote { Id = 1, IsSynced = true }, new Quote { Id = 2, IsSynced = true } });

            quotes.SetIsFavourite(1, true);
            quotes.SetIsFavourite(2, true);
            quotes.SetIsFavourite(2, false);

            Assert.Equal(new[] { 1 }, quotes.GetFavourites().Select(a => a.Id));
            Assert.NotNull(quotes.GetById(1).DateFavourited);
            Assert.Null(quotes.GetById(2).DateFavourited);
            Assert.Equal(new[] { 1, 2 }, quotes.GetAllUnsyncedData().Select(a => a.Id).OrderBy(a => a));
        }
    }
}
