/*
 * A radio-button tool button for text formatting. It exposes dependency properties for its
 * template to bind: the current font family and size, bold, italic and underline flags, the lists
 * to choose from, and display texts. The constructor fills the family list with one model per
 * entry in Fonts.SystemFontFamilies, while the size list is left for the user of the control to
 * supply. A click or a touch opens the template's popup named pop, and when the family combo box
 * loads, it selects the entry that matches CurFontFamily.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SoltaRix.Models.Visualizer;
using System.Windows.Controls.Primitives;

namespace SoltaRix.Controls.CustomControls
{
    /// <summary>
    /// FontSetBox.xaml 的交互逻辑
    /// </summary>
    public partial class FontSetBox : RadioButton
    {
        public FontSetBox()
        {
            this.InitializeComponent();
            InitFontFamilies();
        }
        #region  Function
        /// <summary>
        /// Builds a new collection for each instance and sets it as the property's local value, so
        /// instances never share one list. One FontFamilyModel wraps each system family, in the
        /// order the enumeration yields them.
        /// </summary>
        private void InitFontFamilies()
        {
            FontFamilyIces = new ObservableCollection<FontFamilyModel>();
            foreach (FontFamily ff in Fonts.SystemFontFamilies)
            {
                FontFamilyModel model = new FontFamilyModel(ff);
                FontFamilyIces.Add(model);
            }
        }
        #endregion Function

        #region Dependency Properties
        /// <summary>
        /// These use the same names as EraserSetBox's properties but are registered on FontSetBox,
        /// so they are separate properties with separate values.
        /// </summary>
        public static readonly DependencyProperty BackSourceProperty =
            DependencyProperty.Register("BackGroudSource", typeof(ImageSource), typeof(FontSetBox), new FrameworkPropertyMetadata(null));
        public ImageSource BackGroudSource
        {
            get { return (ImageSource)GetValue(BackSourceProperty); }
            set { SetValue(BackSourceProperty, value); }
        }

        public static readonly DependencyProperty BackDisabledSourceProperty =
            DependencyProperty.Register("BackGroudDisabledSource", typeof(ImageSource), typeof(FontSetBox), new FrameworkPropertyMetadata(null));
        public ImageSource BackGroudDisabledSource
        {
            get { return (ImageSource)GetValue(BackDisabledSourceProperty); }
            set { SetValue(BackDisabledSourceProperty, value); }
        }

        public static readonly DependencyProperty BackHoverSourceProperty =
            DependencyProperty.Register("BackGroudHoverSource", typeof(ImageSource), typeof(FontSetBox), new FrameworkPropertyMetadata(null));
        public ImageSource BackGroudHoverSource
        {
            get { return (ImageSource)GetValue(BackHoverSourceProperty); }
            set { SetValue(BackHoverSourceProperty, value); }
        }

        public static readonly DependencyProperty CheckedSourceProperty =
            DependencyProperty.Register("CheckedSource", typeof(ImageSource), typeof(FontSetBox), new FrameworkPropertyMetadata(null));
        public ImageSource CheckedSource
        {
            get { return (ImageSource)GetValue(CheckedSourceProperty); }
            set { SetValue(CheckedSourceProperty, value); }
        }

        /// <summary>
        /// ComboBox_Loaded matches this by DisplayName, not by reference, so a model created
        /// elsewhere can still select the matching list entry.
        /// </summary>
        public static readonly DependencyProperty CurFontFamilyProperty =
            DependencyProperty.Register("CurFontFamily", typeof(FontFamilyModel), typeof(FontSetBox)
            );
        public FontFamilyModel CurFontFamily
        {
            get { return (FontFamilyModel)GetValue(CurFontFamilyProperty); }
            set { SetValue(CurFontFamilyProperty, value); }
        }

        public static readonly DependencyProperty CurFontSizeProperty =
            DependencyProperty.Register("CurFontSize", typeof(FontSizeModel), typeof(FontSetBox)
            );
        public FontSizeModel CurFontSize
        {
            get { return (FontSizeModel)GetValue(CurFontSizeProperty); }
            set { SetValue(CurFontSizeProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so the bold, italic and underline flags default to false,
        /// PopPlacement defaults to its enum's default value, and the reference-typed properties
        /// start as null.
        /// </summary>
        public static readonly DependencyProperty IsFontBoldProperty =
            DependencyProperty.Register("IsFontBold", typeof(bool), typeof(FontSetBox)
            );
        public bool IsFontBold
        {
            get { return (bool)GetValue(IsFontBoldProperty); }
            set { SetValue(IsFontBoldProperty, value); }
        }

        public static readonly DependencyProperty IsFontItalicsProperty =
            DependencyProperty.Register("IsFontItalics", typeof(bool), typeof(FontSetBox)
            );
        public bool IsFontItalics
        {
            get { return (bool)GetValue(IsFontItalicsProperty); }
            set { SetValue(IsFontItalicsProperty, value); }
        }

        public static readonly DependencyProperty IsFontUnderLineProperty =
            DependencyProperty.Register("IsFontUnderLine", typeof(bool), typeof(FontSetBox)
            );
        public bool IsFontUnderLine
        {
            get { return (bool)GetValue(IsFontUnderLineProperty); }
            set { SetValue(IsFontUnderLineProperty, value); }
        }

        public static readonly DependencyProperty PopPlacementPropety =
            DependencyProperty.Register("PopPlacement", typeof(PlacementMode), typeof(FontSetBox)
            );
        public PlacementMode PopPlacement
        {
            get { return (PlacementMode)GetValue(PopPlacementPropety); }
            set { SetValue(PopPlacementPropety, value); }
        }

        /// <summary>
        /// Null unless the user of the control sets it; the constructor fills only FontFamilyIces.
        /// </summary>
        public static readonly DependencyProperty FontSizesProperty =
            DependencyProperty.Register("FontSizes", typeof(ObservableCollection<FontSizeModel>), typeof(FontSetBox)
            );
        public ObservableCollection<FontSizeModel> FontSizes
        {
            get { return (ObservableCollection<FontSizeModel>)GetValue(FontSizesProperty); }
            set { SetValue(FontSizesProperty, value); }
        }

        public static readonly DependencyProperty FontFamilyIcesProperty =
            DependencyProperty.Register("FontFamilyIces", typeof(ObservableCollection<FontFamilyModel>), typeof(FontSetBox)
            );
        public ObservableCollection<FontFamilyModel> FontFamilyIces
        {
            get { return (ObservableCollection<FontFamilyModel>)GetValue(FontFamilyIcesProperty); }
            set { SetValue(FontFamilyIcesProperty, value); }
        }

        public static readonly DependencyProperty BorderBackBrushPropety =
            DependencyProperty.Register("BorderBackBrush", typeof(SolidColorBrush), typeof(FontSetBox)
            );
        public SolidColorBrush BorderBackBrush
        {
            get { return (SolidColorBrush)GetValue(BorderBackBrushPropety); }
            set { SetValue(BorderBackBrushPropety, value); }
        }

        /// <summary>
        /// FontText and SizeText are plain strings with no default value, so any label bound to
        /// them is empty until they are set.
        /// </summary>
        public static readonly DependencyProperty FontTextProperty =
            DependencyProperty.Register("FontText", typeof(string), typeof(FontSetBox)
            );
        public string FontText
        {
            get { return (string)GetValue(FontTextProperty); }
            set { SetValue(FontTextProperty, value); }
        }

        public static readonly DependencyProperty SizeTextProperty =
            DependencyProperty.Register("SizeText", typeof(string), typeof(FontSetBox)
            );
        public string SizeText
        {
            get { return (string)GetValue(SizeTextProperty); }
            set { SetValue(SizeTextProperty, value); }
        }
        #endregion Dependency Properties

        #region Event 
        /// <summary>
        /// Touch and click run the same steps: find pop in the applied template, open it, and mark
        /// the button checked.
        /// </summary>
        private void UC_TouchDown(object sender, System.Windows.Input.TouchEventArgs e)
        {
            Popup pop = Template.FindName("pop", this) as Popup;
            pop.IsOpen = true;
            IsChecked = true;
        }
        private void UC_Click(object sender, RoutedEventArgs e)
        {
            Popup pop = Template.FindName("pop", this) as Popup;
            pop.IsOpen = true;
            IsChecked = true;
        }
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
        /// <summary>
        /// Selects the family that matches CurFontFamily by DisplayName, and the first match wins
        /// if names repeat. With no match, FirstOrDefault gives null, IndexOf returns -1, and the
        /// combo box is left with no selection. When CurFontFamily is null, the combo box's
        /// selection is not touched.
        /// </summary>
        private void ComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            if (CurFontFamily != null)
            {
                int index = FontFamilyIces.IndexOf(FontFamilyIces.FirstOrDefault(x => x.DisplayName == CurFontFamily.DisplayName));
                (sender as ComboBox).SelectedIndex = index;
            }
        }
        #endregion  Event
    }
}
