using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using MToolKit.MVVM.Framework;
using SoltaRix.Enums;
using SoltaRix.Helpers;
using SoltaRix.Models;
using SoltaRix.Models.Navigation;
using SoltaRix.Services.HeaderBar;
using SoltaRix.ViewModels.Services.SubWindows;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SoltaRix.Tests
{
    /// <summary>
    /// The helpers under test keep their state in statics (LastSettingHelper, LanguageHelper,
    /// IocContainer), so test parallelization is disabled for the whole assembly. xUnit makes a new
    /// instance for each test, so Dispose runs once per test.
    /// </summary>
    public class ShellTests : IDisposable
    {
        /// <summary>
        /// This stays null in tests that never call UseNewLastSettingFile, and Dispose then deletes
        /// nothing.
        /// </summary>
        private string settingDir;

        public void Dispose()
        {
            if (settingDir != null)
            {
                // The delete is recursive so that it also removes the LastSetting.xml written by
                // UnloadLastSetting.
                Directory.Delete(settingDir, true);
            }
        }

        /// <summary>
        /// On the first start a system language without a package falls back to en-us, which is loaded with the
        /// texts the views read and saved with the OCR languages; the language chosen in the settings is saved in the
        /// LastSetting file on exit and loaded at the next start; a saved language without a package falls back to en-us.
        /// </summary>
        [Fact]
        public void FirstStartFallsBackToEnglishAndTheChosenLanguageSurvivesARestart()
        {
            UseNewLastSettingFile();
            IocContainer.Register<ILanguageFilter, NormalLanguage>();

            Assert.Equal("en-us", LanguageSetHelper.LoadCurrentLanguage("xx-yy"));
            Assert.Equal("Visualizer", LanguageHelper.CurrentPackage["Key_VisulizerText"]);
            Assert.Equal("en-us", LastSettingHelper.ReadValue<string>("Key_SelectedLanguageKey"));
            Assert.Equal("English", LastSettingHelper.ReadValue<string>("Document_Language"));

            LanguageHelper.LoadLanguage("de-de");
            LastSettingHelper.WriteValue("Key_SelectedLanguageKey", LanguageHelper.CurrentLanguage);
            // UnloadLastSetting writes the file as on exit. Reloading it makes the next assert
            // read de-de from disk rather than from memory.
            Assert.True(LastSettingHelper.UnloadLastSetting());
            LastSettingHelper.LoadLastSetting();
            Assert.Equal("de-de", LanguageSetHelper.LoadCurrentLanguage("xx-yy"));
            Assert.Equal("de-de", LanguageHelper.CurrentLanguage);

            // No package exists for this value, so the load falls back to en-us again.
            LastSettingHelper.WriteValue("Key_SelectedLanguageKey", "FR-FR");
            Assert.Equal("en-us", LanguageSetHelper.LoadCurrentLanguage("xx-yy"));
        }

        /// <summary>
        /// At start the picture effect and the colour mode are modes the shipped settings offer: on a first start
        /// (nothing saved) the first of them, FullColor; later the mode saved on exit, any of the five the settings dialog offers.
        /// </summary>
        [Fact]
        public void StartPicksTheSavedColourModeOrTheFirstOffered()
        {
            UseNewLastSettingFile();
            var modes = ContextMenuHelper.GetContextMenuCollection<ImageSettingOptionModel, ImageSettingEnum>(
                SoftwareModel.Load().ImageSettingCollectionForVisualizerOCR);

            Assert.Equal(ImageSettingEnum.FullColor, NavigationHelper.GetImageSettingOptionByKey(modes, "Visualizer_Effect").ImageSettingMode);

            LastSettingHelper.WriteValue("Visualizer_DocumentSetting_ColorMode", ImageSettingEnum.BlackAndWhiteDocument);
            Assert.Equal(ImageSettingEnum.BlackAndWhiteDocument,
                NavigationHelper.GetImageSettingOptionByKey(modes, "Visualizer_DocumentSetting_ColorMode").ImageSettingMode);
        }

        /// <summary>
        /// The settings dialog lists a second package beside en-us, and it holds every key of en-us, so the
        /// switch to it runs and the view models find each text they read.
        /// </summary>
        [Fact]
        public void SecondLanguageIsListedWithEveryEnglishKey()
        {
            var listed = new NormalLanguage().GetLanguageCollection(true);

            Assert.Contains(listed, l => l.Key == "de-de");
            // Both key lists are sorted, so dictionary order doesn't matter. A key that is missing
            // from de-de, or extra in it, fails the test.
            Assert.Equal(LanguageHelper.languages["en-us"].Package.Keys.OrderBy(k => k),
                LanguageHelper.languages["de-de"].Package.Keys.OrderBy(k => k));
        }

        /// <summary>
        /// The registration reminder belongs to the build whose LastSetting holds its key (GALVALIX: next test).
        /// </summary>
        [Theory]
        [InlineData("Key_IsShowIRIS", VersionEnum.IRIS)]
        [InlineData("Key_PreWidth", VersionEnum.NONE)]
        public void RegistrationVersionComesFromTheLastSettings(string key, VersionEnum version)
        {
            UseNewLastSettingFile();
            // The file is overwritten so that it holds only this one key. LoadLastSetting has to
            // follow, because the settings are read from memory.
            File.WriteAllText(LastSettingHelper.LastSettingPath, "<LastSettings><Attribute " + key + "=\"1\" /></LastSettings>");
            LastSettingHelper.LoadLastSetting();

            Assert.Equal(version, VersionHelper.GetVersionMode());
        }

        /// <summary>
        /// The reminder's "don't show again" box writes the build's show key (checked "1" -> 0, unchecked "0" -> 1).
        /// </summary>
        [Fact]
        public void RegistrationCheckBoxWritesTheShowKey()
        {
            UseNewLastSettingFile();
            File.WriteAllText(LastSettingHelper.LastSettingPath, "<LastSettings><Attribute Key_IsShowGALVALIX=\"1\" /></LastSettings>");
            LastSettingHelper.LoadLastSetting();

            // "1" is the checked box, which turns the show key off (0).
            RegistrationViewModelService.RegistCheck(new EventCommandParameter { Parameter = "1" });
            Assert.Equal(0, LastSettingHelper.ReadValue<int>("Key_IsShowGALVALIX"));

            RegistrationViewModelService.RegistCheck(new EventCommandParameter { Parameter = "0" });
            Assert.Equal(1, LastSettingHelper.ReadValue<int>("Key_IsShowGALVALIX"));
            // Only the build's own show key is written; no other build's key is added.
            Assert.False(LastSettingHelper.LastSettings.ContainsKey("Key_IsShowIRIS"));
        }

        /// <summary>
        /// Every file-type image that DefaultThumbnails and FileHelper load by pack URI
        /// (/ShopResource;component/Images/...) lies in the ShopResource assembly beside the program.
        /// </summary>
        [Fact]
        public void FileTypeImagesLieInTheShopResourceAssembly()
        {
            var baseDir = AppDomain.CurrentDomain.BaseDirectory;
            var assembly = Assembly.LoadFrom(Path.Combine(baseDir, "ShopResource.dll"));
            var names = new HashSet<string>();
            using (var reader = new ResourceReader(assembly.GetManifestResourceStream("ShopResource.g.resources")))
            {
                foreach (DictionaryEntry entry in reader)
                {
                    names.Add((string)entry.Key);
                }
            }

            // Five levels up from the test output directory is taken to be the folder that holds
            // src. Changing the output layout breaks this path.
            var src = Path.Combine(baseDir, "..", "..", "..", "..", "..", "src");
            var thumbnails = File.ReadAllText(Path.Combine(src, "SoltaRix", "Consts", "FilePreviewConsts.cs"));
            var schemes = File.ReadAllText(Path.Combine(src, "SoltaRix", "Helpers", "FileHelper.cs"));
            // The first pattern takes full image paths from FilePreviewConsts. The second takes
            // the bare file names that FileHelper appends to relativeFile, and these get the
            // Images/Schemes/ prefix.
            var paths = Regex.Matches(thumbnails, @"ShopResource;component/(Images/FilePreview/[\w.]+)").Cast<Match>()
                .Concat(Regex.Matches(schemes, @"relativeFile \+ ""([\w.]+)""").Cast<Match>())
                .Select(m => m.Groups[1].Value.StartsWith("Images/") ? m.Groups[1].Value : "Images/Schemes/" + m.Groups[1].Value)
                .ToList();

            // The fixed count catches a pattern that silently matches fewer paths after a source
            // edit.
            Assert.Equal(20, paths.Count);
            // Names in a WPF g.resources table are stored in lower case, so the paths are lowered
            // before the lookup.
            Assert.All(paths, path => Assert.Contains(path.ToLowerInvariant(), names));
        }

        private void UseNewLastSettingFile()
        {
            settingDir = Path.Combine(Path.GetTempPath(), "SoltaRixShell_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(settingDir);
            // The path is redirected before the first load, so no other LastSetting file is read
            // or written by the tests.
            LastSettingHelper.LastSettingPath = Path.Combine(settingDir, "LastSetting.xml");
            // No file exists yet at the new path, so this load stands for a first start with
            // nothing saved.
            LastSettingHelper.LoadLastSetting();
        }
    }
}
