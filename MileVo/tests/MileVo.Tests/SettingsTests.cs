/*
 * Checks CIniFileHandler against a real file: a value written by one handler is read by a new
 * handler on the same path; a missing file, section or key gives the caller's default; and writing
 * one key leaves the other keys and sections in place.
 */
using System.IO;
using Xunit;

namespace MileVo.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void AValueSavedIsReadByANewHandlerOnTheSameFile()
        {
            using (TempDirectory dir = new TempDirectory())
            {
                // A non-ASCII value checks that the text survives writing and reading back.
                new CIniFileHandler(dir.File("Config.ini")).SetValue("System", "ReminderTextJP0", "休憩しましょう");

                Assert.Equal("休憩しましょう", new CIniFileHandler(dir.File("Config.ini")).GetValue("System", "ReminderTextJP0", "default"));
            }
        }

        [Fact]
        public void AMissingFileSectionOrKeyGivesTheDefault()
        {
            using (TempDirectory dir = new TempDirectory())
            {
                CIniFileHandler ini = new CIniFileHandler(dir.File("Config.ini"));
                // The file does not exist yet at this point.
                Assert.Equal("EN", ini.GetValue("System", "Language", "EN"));

                ini.SetValue("System", "Language", "CN");
                // Once the file exists, a key it lacks in that section, or a section it lacks,
                // still gives the default.
                Assert.Equal("1", ini.GetValue("System", "Reminder", "1"));
                Assert.Equal("x", ini.GetValue("Other", "Language", "x"));
            }
        }

        [Fact]
        public void SavingOneKeyKeepsTheOtherKeysAndSections()
        {
            using (TempDirectory dir = new TempDirectory())
            {
                File.WriteAllLines(dir.File("Config.ini"), new[] { "[System]", "Language=JP", "FloatAlarm=1", "", "[Profile]", "Selected=2" });
                CIniFileHandler ini = new CIniFileHandler(dir.File("Config.ini"));

                // Lower-case names still update the existing System FloatAlarm, which reads back
                // as "0", so section and key names match without regard to case.
                ini.SetValue("system", "floatalarm", "0");
                ini.SetValue("System", "AssignProduct", "GMAERG 9");
                ini.SetValue("Profile", "Selected", "1");

                CIniFileHandler reread = new CIniFileHandler(dir.File("Config.ini"));
                Assert.Equal("JP", reread.GetValue("System", "Language", ""));
                Assert.Equal("0", reread.GetValue("System", "FloatAlarm", ""));
                Assert.Equal("GMAERG 9", reread.GetValue("System", "AssignProduct", ""));
                Assert.Equal("1", reread.GetValue("Profile", "Selected", ""));
                // AssignProduct was written only under System, so here the null default comes back
                // as given.
                Assert.Null(reread.GetValue("Profile", "AssignProduct", null));
            }
        }
    }
}
