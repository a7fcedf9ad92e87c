/*
 * A user control that collects an email, a reference and a category, then submits them to the
 * configured service. On load it fills the category list with four localized entries. On click it
 * copies the control values into fields and starts a background thread that sends them as
 * URL-encoded query parameters in one HTTP GET request. It then shows a message and closes its
 * host without waiting for the request.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Web;
using System.IO;
using System.Net;

namespace App
{
    /// <summary>
    /// Interaction logic for ProfileView.xaml
    /// </summary>
    public partial class SubmissionPanel : UserControl
    {
        ActivationChecker slm = new ActivationChecker();
        Animator animator = new Animator();
        /// <summary>
        /// Snapshot of the control text, written on the UI thread before the worker starts and only
        /// read by the worker afterwards.
        /// </summary>
        string artist = "", title = "", cbvalue = "";
        public SubmissionPanel()
        {
            this.InitializeComponent();
            
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (AppSettings.IsAccountSet)
            {
                this.ToolTip = BitmapFactory.Localize(EmbeddedStrings.ReadEmbeddedString(13753));
            }

            // Clearing first keeps a repeated Loaded event from adding the four entries again.
            CategoryBox.Items.Clear();
            CategoryBox.Items.Add(BitmapFactory.Localize(EmbeddedStrings.ReadEmbeddedString(13772)));
            CategoryBox.Items.Add(BitmapFactory.Localize(EmbeddedStrings.ReadEmbeddedString(13791)));
            CategoryBox.Items.Add(BitmapFactory.Localize(EmbeddedStrings.ReadEmbeddedString(13810)));
            CategoryBox.Items.Add(BitmapFactory.Localize(EmbeddedStrings.ReadEmbeddedString(13829)));

            // Selecting the first entry gives CategoryBox.Text a value even if the user never
            // picks one.
            CategoryBox.SelectedIndex = 0;
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only the email box is required; an empty reference is sent as an empty
                // parameter.
                if (string.IsNullOrEmpty(EmailBox.Text))
                {
                    slm.MessageBox(BitmapFactory.Localize(EmbeddedStrings.ReadEmbeddedString(13848)), EmailBox);
                }
                else
                {
                    {
                        // WPF controls may only be read on their own thread, so the values are
                        // copied here for the worker.
                        artist = EmailBox.Text;
                        title = ReferenceBox.Text;
                        cbvalue = CategoryBox.Text;
                        Thread t = new Thread((ThreadStart)(() =>
                       {

                           ShoutScrobbling();

                       }));
                        t.Start();
                        slm.MessageBox(BitmapFactory.Localize(EmbeddedStrings.ReadEmbeddedString(13867)));
                        // This runs right after the thread starts, so the message and closing
                        // never depend on the request's outcome.
                        slm.GetHost(this).Close();

                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void ShoutScrobbling()
        {
            try
            {
                Encoding encoding;
                // The encoding decides both how non-ASCII characters are percent-encoded in the
                // URL and how the response body is decoded.
                if (!AppSettings.IsAccountSet)
                {
                    encoding = Encoding.GetEncoding(EmbeddedStrings.ReadEmbeddedString(3299));
                }
                else
                {
                    encoding = Encoding.UTF8;
                }
                string html = AppSettings.ServiceUrl;
                // Parameters go in this order: API key, account name, category, session key, then
                // the email text. The title is appended last.
                string query = EmbeddedStrings.ReadEmbeddedString(13886) + AppSettings.ApiKey + EmbeddedStrings.ReadEmbeddedString(3290) + AppSettings.AccountName + EmbeddedStrings.ReadEmbeddedString(13891) + HttpUtility.UrlEncode(cbvalue, encoding) + EmbeddedStrings.ReadEmbeddedString(13898) + AppSettings.SessionKey + EmbeddedStrings.ReadEmbeddedString(13909) + HttpUtility.UrlEncode(artist, encoding);
                html = html + EmbeddedStrings.ReadEmbeddedString(3362) + query + EmbeddedStrings.ReadEmbeddedString(13960) + HttpUtility.UrlEncode(title, encoding);
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(html);
                // A non-success HTTP status raises a WebException here, which the outer catch
                // absorbs.
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                try
                {
                    Stream responseStream = httpWebResponse.GetResponseStream();
                    StreamReader streamReader = new StreamReader(responseStream, encoding);
                    string text = streamReader.ReadToEnd();
                    streamReader.Close();
                }
                finally
                {
                    // Closing the response also closes the stream the reader reads from.
                    httpWebResponse.Close();
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
