/*
 * Reads five hexadecimal device parameters from Command.GRC and lets the user choose a launch type
 * through three commands. On confirm it writes the parameters back and closes the window with
 * DialogResult true. InitParameter has to run before StartDemo for the written values to match the
 * file; otherwise the fields still hold zero.
 */
using SoltaRix.Helpers;
using MToolkit.Controls.SDProject30;
using MToolKit.MVVM.Framework;
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace SoltaRix.VisualizerTool.ViewModels
{
    public partial class SelectTypeViewModel : BaseViewModel
    {
        private void InitParameter()
        {
            // The path is built from the process working directory rather than the executable's
            // folder, and points to a ResourceFile folder one level above it.
            string filepath = Directory.GetCurrentDirectory() + "\\..\\ResourceFile\\Command.GRC";
            // Any read or parse failure is swallowed and leaves the fields at their earlier
            // values. A failure partway through keeps the values already parsed.
            try
            {
                PCCommmand cmd = XmlHelper.DeserializeFromXml<PCCommmand>(filepath);
                // Each value is parsed as base-16 text, so "1F" becomes 31.
                cmdFreq = Convert.ToInt32(cmd.CURSPOTFREQ, 16);
                lightSourceFreq = Convert.ToInt32(cmd.CURLIMITFREQ, 16);
                exposure = Convert.ToInt32(cmd.CURSTEPEXP, 16);
                gain = Convert.ToInt32(cmd.CURSTEPGAIN, 16);
                RecID = Convert.ToInt32(cmd.CURRECID, 16);
            }
            catch (Exception)
            {
            }
        }

        #region proty

        private Window mWin { get; set; }

        private int cmdFreq;
        private int lightSourceFreq;
        private int exposure;
        private int gain;
        private int RecID;

        /// <summary>
        /// 选择的启动方式 1:USB 2:AP 3:STA
        /// </summary>
        public int LaunchType { get; set; }


        ICommand selectUSBCmd;
        public ICommand SelectUSBCmd
        {
            get
            {
                // Each command is created on first access and the same instance is returned
                // afterwards.
                if (selectUSBCmd == null)
                    selectUSBCmd = new RelayCommand(this.USBFunc);
                return selectUSBCmd;
            }
        }

        ICommand selectWIFICmd;
        public ICommand SelectWIFICmd
        {
            get
            {
                if (selectWIFICmd == null)
                    selectWIFICmd = new RelayCommand(this.WIFIFunc);
                return selectWIFICmd;
            }
        }

        ICommand selectSTACmd;
        public ICommand SelectSTACmd
        {
            get
            {
                if (selectSTACmd == null)
                    selectSTACmd = new RelayCommand(this.STAFunc);
                return selectSTACmd;
            }
        }

        ICommand confirmCmd;
        public ICommand ConfirmCmd
        {
            get
            {
                if (confirmCmd == null)
                    confirmCmd = new RelayCommand(this.StartDemo);
                return confirmCmd;
            }
        }
        #endregion
        #region Command

        private void USBFunc(object parameter)
        {
            this.LaunchType = 1;
        }

        private void WIFIFunc(object parameter)
        {
            this.LaunchType = 2;
        }

        private void STAFunc(object parameter)
        {
            this.LaunchType = 3;
        }

        private void StartDemo(object parameter)
        {
            // Publishes the chosen launch type on App before the file is written.
            App.LaunchType = LaunchType;
            // Values are written back as uppercase hex with at least two digits: 31 becomes "1F"
            // and 5 becomes "05", so a file value of "f" comes back as "0F".
            PCCommmand order = new PCCommmand
            {
                CURRECID = RecID.ToString("X2"),
                CURSTEPEXP = exposure.ToString("X2"),
                CURSTEPGAIN = gain.ToString("X2"),
                CURSPOTFREQ = cmdFreq.ToString("X2"),
                CURLIMITFREQ = lightSourceFreq.ToString("X2")
            };
            string filepath = Directory.GetCurrentDirectory() + "\\..\\ResourceFile\\Command.GRC";
            // Overwrites Command.GRC at the same path InitParameter read from.
            XmlHelper.Write(order, filepath);
            (mWin as Views.SelectTypeWin).DialogResult = true;
            mWin.Close();
        }
        #endregion
    }
}
