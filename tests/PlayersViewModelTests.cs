/*
 * Checks that LoadFile(1) reads group2.csv and that each player, rejoined with commas, reproduces
 * its file line.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace TurnOver.Tests
{
    public class PlayersViewModelTests
    {
        /// <summary>
        /// グループ2（コンボの1）のファイルが行順に、全項目そろって読まれる
        /// </summary>
        [Fact]
        public void LoadFileReadsTheGroupFileInOrder()
        {
            string[] lines = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "group2.csv"));
            var vm = new PlayersViewModel();

            Assert.True(vm.LoadFile(1));

            // The test expects exactly twelve rows ranked 1 to 12 in file order.
            Assert.Equal(Enumerable.Range(1, 12), vm.Players.Select(p => p.Rank));
            Assert.Equal(lines, vm.Players.Select(p => string.Join(",", p.Rank, p.DisplayName, p.SchoolName, p.Grade)));
        }
    }
}
