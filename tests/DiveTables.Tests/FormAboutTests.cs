/*
 * Checks that the about window, opened over a newly shown main window, shows the assembly version
 * and an unregistered state, and that a wrong or empty code is refused without changing that state
 * or storing any code.
 */
using System.Windows.Forms;
using Selmerix.DiveTables.PocketPC;
using Xunit;

namespace DiveTables.Tests
{
    public class FormAboutTests : Tables
    {
        [Theory]
        [InlineData("12345")]
        [InlineData("")]
        public void RegisterRefusesWrongCode(string code)
        {
            using (FormMain main = Show())
            using (FormAbout about = new FormAbout(main))
            {
                about.Show();
                Assert.Equal("Version " + typeof(FormMain).Assembly.GetName().Version, Find<Label>(about, "labelVersion").Text);
                Assert.Equal("Not registered", Find<Label>(about, "labelRegistration").Text);

                // Each case types the code and then clicks Register, so both the five-digit code
                // and the empty text go through the same refusal path.
                Find<TextBox>(about, "textBoxCode").Text = code;
                Find<Button>(about, "buttonRegister").PerformClick();

                Assert.Equal("The code was refused.", Find<Label>(about, "labelMessage").Text);
                Assert.Equal("Not registered", Find<Label>(about, "labelRegistration").Text);
                // The refused code must not reach the registry, so the RegistrationCode value is
                // still absent afterwards.
                Assert.Null(PPCTableRegistry.getDTValue("RegistrationCode"));
            }
        }
    }
}
