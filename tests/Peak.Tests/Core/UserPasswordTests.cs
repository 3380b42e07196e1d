/*
 * Checks that SetPassword keeps no plain text and salts each hash, that matching is case
 * sensitive, and that a user with no password set matches nothing.
 */
using Peak.Core;
using Xunit;

namespace Peak.Tests.Core
{
    public class UserPasswordTests
    {
        [Fact]
        public void OnlyASaltedHashIsKeptAndOnlyThePasswordMatchesIt()
        {
            var first = new User();
            var second = new User();
            first.SetPassword("password");
            second.SetPassword("password");

            Assert.DoesNotContain("password", first.Password);
            Assert.NotEqual(first.Password, second.Password);
            Assert.True(first.CheckPassword("password"));
            Assert.False(first.CheckPassword("Password"));
            Assert.False(new User().CheckPassword("password"));
        }
    }
}
