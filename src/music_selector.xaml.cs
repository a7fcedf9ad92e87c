#pragma warning disable 1591

namespace App {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Imaging;
    using System.Text;
    using System.Runtime.InteropServices;
    
    
    public partial class DriveListView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        [System.Runtime.InteropServices.DllImportAttribute("kernel32.dll")]
        public static extern int GetDriveTypeA(string lpRootPathName);

        [System.Runtime.InteropServices.DllImportAttribute("kernel32.dll")]
        public static extern int GetVolumeInformationA(string lpRootPathName, System.Text.StringBuilder lpVolumeNameBuffer, int nVolumeNameSize, int lpVolumeSerialNumber, int lpMaximumComponentLength, int lpFileSystemFlags, System.Text.StringBuilder lpFileSystemNameBuffer, int nFileSystemNameSize);
        
        ActivationChecker utils = new ActivationChecker();
        
        private int selectedCd = -1;
        public DriveListView() {
            this.InitializeComponent();
        }
        public int SelectedDrive {
            get {
                return this.selectedCd;
            }
            set {
                this.selectedCd = value;
            }
        }
        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            if ((AppSettings.ShowHints == true)) {
                Holder0302.InvokeStatic(this, BitmapFactory.Translate(EmbeddedStrings.ReadEmbeddedString(13070)));
            }
            System.Text.StringBuilder lpVolumeNameBuffer = Holder0982.InvokeStatic(256);
            int lpVolumeSerialNumber = 0;
            int lpMaximumComponentLength = 0;
            System.Text.StringBuilder lpFileSystemNameBuffer = Holder0982.InvokeStatic(256);
            int nFileSystemNameSize = 0;
            int nBufferLength;
            string[] drives = Holder0852.InvokeStatic();
            ServiceHolder083.InvokeInstance(DriveList.Items);
            for (int i = 0; (i < drives.Length); i++) {
                if ((GetDriveTypeA(drives[i]) == 5)) {
                    lpVolumeNameBuffer.Length = 0;
                    nBufferLength = GetVolumeInformationA(drives[i].ToString(), lpVolumeNameBuffer, 256, lpVolumeSerialNumber, lpMaximumComponentLength, nFileSystemNameSize, lpFileSystemNameBuffer, 256);
                    string free = "";
                    if ((nBufferLength == 0)) {
                        free = BitmapFactory.Translate(EmbeddedStrings.ReadEmbeddedString(13089));
                    }
                    System.Windows.Controls.ListBoxItem lbi = Holder038.InvokeStatic();
                    Holder0302.InvokeInstance(lbi, nBufferLength);
                    InstanceHolder133.InvokeInstance(lbi, string.Concat(EmbeddedStrings.ReadEmbeddedString(2758), drives[i].ToString(), EmbeddedStrings.ReadEmbeddedString(2761), lpVolumeNameBuffer, free));
                    Holder0402.InvokeInstance(DriveList.Items, lbi);
                }
            }
        }
        private void listBox1_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            System.Windows.Controls.ListBoxItem l = (Holder111.InvokeInstance(DriveList) as System.Windows.Controls.ListBoxItem);
            if ((l == null)) {
                return;
            }
            if ((InstanceHolder068.InvokeStatic(Holder0622.InvokeInstance(ServiceHolder015.InvokeInstance(l)), EmbeddedStrings.ReadEmbeddedString(1276)))) {
                Holder033.InvokeInstance(ConfirmButton, System.Windows.Visibility.Visible);
            }
            else {
                Holder033.InvokeInstance(ConfirmButton, System.Windows.Visibility.Hidden);
            }
        }
        private void button1_Click(object sender, System.Windows.RoutedEventArgs e) {
            if ((ServiceHolder077.InvokeInstance(DriveList) == -1)) {
                return;
            }
            System.Windows.Controls.ListBoxItem l = (Holder111.InvokeInstance(DriveList) as System.Windows.Controls.ListBoxItem);
            if ((InstanceHolder068.InvokeStatic(Holder0622.InvokeInstance(ServiceHolder015.InvokeInstance(l)), EmbeddedStrings.ReadEmbeddedString(1276)))) {
                this.selectedCd = ServiceHolder077.InvokeInstance(DriveList);
                DualHolder090.InvokeInstance(utils.FindHost(this));
            }
        }
    }
}

#pragma warning restore 1591
