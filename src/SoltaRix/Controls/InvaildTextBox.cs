/*
 * A TextBox that recolours its border after every text change. In email mode it tests the text
 * against a regular expression; otherwise it checks only whether the text is empty. Red marks a
 * failed check and black a passed one, and errors during checking are only logged.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MToolkit.Log;

namespace SoltaRix.Controls
{
    public class InvaildTextBox : TextBox
    {
        /// <summary>
        /// Registered without metadata, so it defaults to false and has no change callback.
        /// Toggling it does not recheck the current text until the next edit.
        /// </summary>
        public static readonly DependencyProperty IsEmailProperty =
            DependencyProperty.Register(
                "IsEmail", typeof (bool), typeof (InvaildTextBox));

        public InvaildTextBox()
        {
            TextChanged += (InvaildTextBox_TextChanged);
        }

        private void InvaildTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (IsEmail)
                {
                    // Empty text is painted red here and still goes on to the regex check below.
                    if (string.IsNullOrEmpty(Text))
                    {
                        BorderBrush = Brushes.Red;
                    }
                    var regex = new Regex(@"^[\w-.]+@([\w-]+\.)+[a-zA-Z]{2,}$");
                    Match match = regex.Match(Text);
                    if (match.Success)
                    {
                        BorderBrush = Brushes.Black;
                    }
                    else
                    {
                        BorderBrush = Brushes.Red;
                    }
                }
                else
                {
                    // Whitespace-only text counts as filled and turns the border black.
                    if (!string.IsNullOrEmpty(Text))
                    {
                        BorderBrush = Brushes.Black;
                    }
                    else
                    {
                        BorderBrush = Brushes.Red;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogInfo(ex.Message);
            }
        }

        #region DependencyProperty

        public bool IsEmail
        {
            get { return (bool) GetValue(IsEmailProperty); }
            set { SetValue(IsEmailProperty, value); }
        }

        #endregion
    }
}
