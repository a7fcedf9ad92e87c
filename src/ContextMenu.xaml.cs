/*
 * A WPF panel of check boxes, each tagged with a registry class name, that shows and changes which
 * file types are associated with the app. On load, a box is ticked when the default value of its
 * HKEY_CLASSES_ROOT key equals an embedded prefix string followed by the tag. The apply button
 * walks the same boxes, registering ticked tags through FileTypeRegistrar and unregistering the
 * rest. Select-all and select-none set every box at once. Exceptions are written to the
 * ActivationChecker log.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using Microsoft.Win32;

namespace App
{
    public partial class FileAssociationPanel : UserControl
    {
        /// <summary>
        /// Used both to record exceptions and to show the success message box.
        /// </summary>
        ActivationChecker log = new ActivationChecker();
        public FileAssociationPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The expected text is built the same way as the third argument passed to Register in
        /// button3_Click, so a type registered by this panel loads ticked. A box whose key does not
        /// exist keeps its XAML state.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                for (int i = 0; i < stackPanel.Children.Count; i++)
                {
                    CheckBox b = stackPanel.Children[i] as CheckBox;
                    string valuename = b.Tag.ToString();
                    RegistryKey hkml = Registry.ClassesRoot;

                    RegistryKey ckeyValueName = hkml.OpenSubKey(valuename);
                    if (ckeyValueName != null)
                    {
                        try
                        {
                            // Convert.ToString turns a missing default value (null) into an empty
                            // string, so Equals below cannot throw on it.
                            string menutext = Convert.ToString(ckeyValueName.GetValue(""));
                            if (menutext.Equals(EmbeddedStrings.ReadEmbeddedString(1090) + b.Tag.ToString()))
                            {
                                b.IsChecked = true;
                            }
                            else
                            {
                                b.IsChecked = false;
                            }
                        }
                        finally
                        {
                            // Closing in finally releases the subkey even if reading or comparing
                            // its value throws.
                            ckeyValueName.Close();
                        }
                    }
                    hkml.Close();
                }
            }
            catch (Exception ex)
            {
                // One failing box ends the whole loop, so later boxes keep their XAML state.
                log.WriteLog(ex);
            }

        }

        private void selall_Click(object sender, RoutedEventArgs e)
        {
            // Both toggles are set explicitly so they always show opposite states.
            selectAllCheckBox.IsChecked = true;
            selectNoneCheckBox.IsChecked = false;
            AllCheck(true);
        }

        private void AllCheck(bool ischecked)
        {
            for (int i = 0; i < stackPanel.Children.Count; i++)
            {
                CheckBox b = stackPanel.Children[i] as CheckBox;
                b.IsChecked = ischecked;
            }
        }

        private void selno_Click(object sender, RoutedEventArgs e)
        {
            selectAllCheckBox.IsChecked = false;
            selectNoneCheckBox.IsChecked = true;
            AllCheck(false);
        }

        /// <summary>
        /// Applies every box, not only changed ones: each unchecked tag is unregistered even if it
        /// was never registered.
        /// </summary>
        private void button3_Click(object sender, RoutedEventArgs e)
        {
            FileTypeRegistrar spec = new FileTypeRegistrar();
            try
            {
                for (int i = 0; i < stackPanel.Children.Count; i++)
                {
                    CheckBox b = stackPanel.Children[i] as CheckBox;
                    // The fourth argument is the app directory, an embedded string, the tag with
                    // one embedded substring removed, and an embedded suffix, joined in that
                    // order.
                    if (b.IsChecked == true)
                    {
                        // The same values as MainWindow's own Register call.
                        spec.Register(b.Tag.ToString(), AppSettings.AppDirectory + EmbeddedStrings.ReadEmbeddedString(1087) + AppSettings.ExecutableName, EmbeddedStrings.ReadEmbeddedString(1090) + b.Tag.ToString(),
                            AppSettings.AppDirectory + EmbeddedStrings.ReadEmbeddedString(1103) + b.Tag.ToString().Replace(EmbeddedStrings.ReadEmbeddedString(1118), "") + EmbeddedStrings.ReadEmbeddedString(1121), AppSettings.AppName);
                    }
                    else
                    {
                        spec.Unregister(b.Tag.ToString());
                    }

                }
                log.ShowXMessageBox("操作成功.");
            }
            catch (Exception ex)
            {
                // Boxes handled before the exception stay applied.
                log.WriteLog(ex);
                MessageBoxResult cml = MessageBox.Show("操作失败.");
            }

        }

    }
}
