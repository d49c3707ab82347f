/*
 * Pins the ordinal suffixes the tests expect from ToOrdinal: st, nd and rd by last digit, but th
 * whenever the last two digits are 11 to 13.
 */
using Xunit;

namespace TurnOver.Tests
{
    public class ExtensionsTests
    {
        /// <summary>
        /// 1st, 2nd, 3rd and th, with 11–13 (also 111–113) taking th
        /// </summary>
        [Fact]
        public void ToOrdinalFollowsTheEnglishRule()
        {
            Assert.Equal("1st", 1.ToOrdinal());
            Assert.Equal("2nd", 2.ToOrdinal());
            Assert.Equal("3rd", 3.ToOrdinal());
            Assert.Equal("4th", 4.ToOrdinal());
            Assert.Equal("11th", 11.ToOrdinal());
            Assert.Equal("12th", 12.ToOrdinal());
            Assert.Equal("13th", 13.ToOrdinal());
            Assert.Equal("111th", 111.ToOrdinal());
            Assert.Equal("112th", 112.ToOrdinal());
            Assert.Equal("113th", 113.ToOrdinal());
            // 21 and 102 show that only the teens are exceptions, not every number above ten.
            Assert.Equal("21st", 21.ToOrdinal());
            Assert.Equal("102nd", 102.ToOrdinal());
        }
    }
}
