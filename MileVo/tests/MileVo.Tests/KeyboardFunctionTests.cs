/*
 * Checks that KeysOperator turns recorded Windows Forms keys into HID usage IDs and names them,
 * and that the side mouse buttons go to the button usage page.
 */
using System.Windows.Forms;
using Xunit;

namespace MileVo.Tests
{
    public class KeyboardFunctionTests
    {
        /// <summary>
        /// The usage ID is cast to byte for GetKeyString, so only its low byte picks the name.
        /// </summary>
        private static string Label(Keys key)
        {
            int usageId = 0;
            KeysOperator.ASCallToUsageId(key, ref usageId);
            return KeysOperator.GetKeyString((byte)usageId);
        }

        [Fact]
        public void ARecordedLetterAndModifierGetTheirNames()
        {
            Assert.Equal("A", Label(Keys.A));
            Assert.Equal("Left Ctrl", Label(Keys.LControlKey));
        }

        [Fact]
        public void SideMouseButtonsGetTheFourthAndFifthButtonIds()
        {
            int usageId = 0;
            // XButton1 and XButton2 come back as buttons 4 and 5 on that page.
            Assert.Equal(KeysOperator.USAGE_PAGE_BTN, KeysOperator.ASCallToUsageId(Keys.XButton1, ref usageId));
            Assert.Equal(4, usageId);
            KeysOperator.ASCallToUsageId(Keys.XButton2, ref usageId);
            Assert.Equal(5, usageId);
        }
    }
}
