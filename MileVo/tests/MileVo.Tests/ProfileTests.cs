/*
 * Checks that profile buttons survive XML export and import and a ProfileStorage reopen, and how
 * default setup, copying and comparing behave. NewProfile gives each test a profile whose last two
 * buttons differ from the defaults, so Context and param can be seen to survive or be copied. Each
 * file test works in its own TempDirectory, disposed by using, so its folder is removed even when
 * an assert fails.
 */
using System.Linq;
using Xunit;

namespace MileVo.Tests
{
    public class ProfileTests
    {
        /// <summary>
        /// SetDefaultParam runs first so all five buttons exist before two of them are overwritten
        /// by index.
        /// </summary>
        private static ProfileParam NewProfile(int id, string name)
        {
            ProfileParam profile = new ProfileParam(id) { Name = name };
            profile.SetDefaultParam();
            profile.buttonsParam[3].FunctionId = (byte)FUNCTION_ID.website;
            profile.buttonsParam[3].Context = "https://example.com/";
            profile.buttonsParam[4].FunctionId = (byte)FUNCTION_ID.CombineKey;
            // Five bytes, the same length as a default button's param.
            profile.buttonsParam[4].param = new byte[] { 0xE0, 0x06, 0, 0, 2 };
            return profile;
        }

        [Fact]
        public void ExportedProfileImportsWithItsNameButtonsAndContext()
        {
            using (TempDirectory dir = new TempDirectory())
            {
                ProfileParam exported = NewProfile(2, "Work");
                // Export and import use the same name with FILE_EXT, so the read goes back to the
                // written file.
                XMLHelper.SaveObjAsXml(exported, dir.File("Work." + ProfileParam.FILE_EXT));

                ProfileParam imported = XMLHelper.DecodeXML<ProfileParam>(dir.File("Work." + ProfileParam.FILE_EXT));

                Assert.Equal("Work", imported.Name);
                Assert.Equal(2, imported.ID);
                Assert.Equal(5, imported.buttonsParam.Count);
                // The param bytes and Context are then checked on their own as well, so the values
                // themselves are seen to survive the round trip.
                Assert.True(imported.CompareBtnsParam(exported));
                Assert.Equal(new byte[] { 0xE0, 0x06, 0, 0, 2 }, imported.buttonsParam[4].param);
                Assert.Equal("https://example.com/", imported.buttonsParam[3].Context);
            }
        }

        [Fact]
        public void StoredProfilesAndSelectionComeBackAndADeletedIdIsGone()
        {
            using (TempDirectory dir = new TempDirectory())
            {
                // The path is all the two instances share, so the reopened one can only see what
                // the first wrote to disk.
                ProfileStorage storage = new ProfileStorage(dir.File("GMAERG 9"));
                // Saved out of id order (1, 0, 2); after id 2 is deleted, Load returns Office then
                // Game, ordered by id and not by save order.
                storage.Save(1, NewProfile(1, "Game"));
                storage.Save(0, NewProfile(0, "Office"));
                storage.Save(2, NewProfile(2, "Spare"));
                storage.SelectedId = 1;
                storage.Delete(2);

                ProfileStorage reopened = new ProfileStorage(dir.File("GMAERG 9"));

                Assert.Equal(new[] { "Office", "Game" }, reopened.Load().Select(p => p.Name));
                Assert.Equal(1, reopened.SelectedId);
                // Index 1 is Game (id 1), given that id order.
                Assert.Equal("https://example.com/", reopened.Load()[1].buttonsParam[3].Context);
            }
        }

        [Fact]
        public void NewStorageHasNoProfilesAndSelectsTheFirst()
        {
            using (TempDirectory dir = new TempDirectory())
            {
                // Nothing was ever saved to this path.
                ProfileStorage storage = new ProfileStorage(dir.File("GMAERG 7"));

                Assert.Empty(storage.Load());
                Assert.Equal(0, storage.SelectedId);
            }
        }

        [Fact]
        public void DefaultProfileMapsEachButtonToItsOwnMouseButton()
        {
            ProfileParam profile = new ProfileParam(0);
            profile.SetDefaultParam();
            // The second call still leaves five buttons, so SetDefaultParam replaces the buttons
            // instead of adding more.
            profile.SetDefaultParam();

            // The default name is built from id + 1: id 0 gives Profile1, and id 3 below gives
            // Profile4.
            Assert.Equal("Profile1", profile.Name);
            Assert.Equal(5, profile.buttonsParam.Count);
            for (int i = 0; i < 5; i++)
            {
                // Button i gets KeyId i + 1 and param {i + 1, 0, 0, 0, 0}; for example
                // buttonsParam[2] gets KeyId 3 and param {3, 0, 0, 0, 0}.
                Assert.Equal(i + 1, profile.buttonsParam[i].KeyId);
                Assert.Equal((byte)FUNCTION_ID.MouseButton, profile.buttonsParam[i].FunctionId);
                Assert.Equal(new byte[] { (byte)(i + 1), 0, 0, 0, 0 }, profile.buttonsParam[i].param);
            }
        }

        [Fact]
        public void CopyBtnsParamCopiesButtonsButKeepsNameAndId()
        {
            ProfileParam source = NewProfile(0, "Work");
            ProfileParam copy = new ProfileParam(3);
            copy.SetDefaultParam();

            // Only the buttons are copied, so ID and Name stay those of the target.
            copy.CopyBtnsParam(source);

            Assert.Equal(3, copy.ID);
            Assert.Equal("Profile4", copy.Name);
            Assert.True(copy.CompareBtnsParam(source));
            Assert.Equal("https://example.com/", copy.buttonsParam[3].Context);
            // Changing the copy's byte leaves the source at 0xE0, so param arrays are copied and
            // not shared.
            copy.buttonsParam[4].param[0] = 0xE1;
            Assert.Equal(0xE0, source.buttonsParam[4].param[0]);
        }

        [Fact]
        public void ApplyDetectsAChangeOfFunctionKeyParamOrContext()
        {
            byte[] keys = { 0xE0, 0x06, 0, 0, 2 };
            // The stored button has an empty Context.
            ProfileButtonParam stored = new ProfileButtonParam(1, (byte)FUNCTION_ID.CombineKey, keys) { Context = "" };

            // Compare matches KeyId, FunctionId and the param bytes; each of the next three lines
            // changes exactly one of them.
            Assert.True(new ProfileButtonParam(1, (byte)FUNCTION_ID.CombineKey, keys).Compare(stored));
            Assert.False(new ProfileButtonParam(2, (byte)FUNCTION_ID.CombineKey, keys).Compare(stored));
            Assert.False(new ProfileButtonParam(1, (byte)FUNCTION_ID.MediaKeys, keys).Compare(stored));
            Assert.False(new ProfileButtonParam(1, (byte)FUNCTION_ID.CombineKey, new byte[] { 0xE0, 0x06, 0, 0, 3 }).Compare(stored));

            ProfileButtonParam text = new ProfileButtonParam(1, (byte)FUNCTION_ID.text, new byte[5]) { Context = "hello" };
            // Context is not part of Compare and is checked on its own.
            Assert.True(text.CompareContex("hello"));
            Assert.False(text.CompareContex("hello!"));

            // A default button has no Context; applying the function it already has is no change.
            ProfileParam profile = new ProfileParam(0);
            profile.SetDefaultParam();
            ProfileButtonParam same = new ProfileButtonParam(1, (byte)FUNCTION_ID.MouseButton, profile.buttonsParam[0].param);
            Assert.True(same.Compare(profile.buttonsParam[0]));
            Assert.True(same.CompareContex(profile.buttonsParam[0].Context));
        }

        [Fact]
        public void CopyTakesEverythingAndTurnsANullContextIntoEmpty()
        {
            // The source has no Context set, and the target starts with "old".
            ProfileButtonParam source = new ProfileButtonParam(4, (byte)FUNCTION_ID.MediaKeys, new byte[] { 0, 0xB3, 0, 0, 0 });
            ProfileButtonParam target = new ProfileButtonParam(4, (byte)FUNCTION_ID.text, new byte[5]) { Context = "old" };

            target.Copy(source);

            Assert.True(target.Compare(source));
            Assert.Equal("", target.Context);
            // Changing the source afterwards leaves the target's 0xB3, so Copy takes its own param
            // array.
            source.param[1] = 0xB0;
            Assert.Equal(0xB3, target.param[1]);
        }
    }
}
