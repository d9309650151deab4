using Xunit;

namespace NormeTo.Core.Tests
{
    /// <summary>The complexity rule a new app password must meet before it can be changed.</summary>
    public class AppPasswordRulesTests
    {
        [Theory]
        [InlineData("Neu-Geheim-27", true)]  // all four kinds of characters
        [InlineData("neu-geheim-27", true)]  // three of the four kinds suffice
        [InlineData("neugeheim27", false)]   // two kinds
        [InlineData("Neu-G-7", false)]       // four kinds, but shorter than eight characters
        public void NewPassword_NeedsEightCharactersOfThreeKinds(string password, bool canChange)
        {
            // All five services are null, so the complexity check and CanChangePassword must work
            // without them. The validation repeats the password, so only complexity decides.
            var viewModel = new ChangeAppPasswordViewModel(null, null, null, null, null) { NewPassword = password, NewPasswordValidation = password };

            Assert.Equal(canChange, viewModel.NewPasswordMeetsComplexityRequirements);
            Assert.Equal(canChange, viewModel.CanChangePassword);
        }
    }
}
