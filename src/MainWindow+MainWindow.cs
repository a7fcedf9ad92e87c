/*
 * Handles the main window's clicks and popups and passes audio settings to BASS. Clicks toggle a
 * volume popup (dataStore), a side panel whose open state is held in cacheEnabled, an order
 * selector and a single equalizer dialog, and Connect routes numbered actions to these and to
 * other commands. Equalizer changes flow from the dialog's event through SetChartData into shared
 * lists, which UpdateChart then applies band by band to the handles in historyIndices. Volume goes
 * either to the global BASS stream setting and SqliteHelper, or straight to one stream's attribute
 * before it first plays. Several handlers log exceptions to errorLog instead of letting them
 * escape.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Un4seen.Bass;
namespace App
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Does anything only while isAnimating is set, and clears it at the end, so a repeat call
        /// before the next animation returns at once. It restores the saved size, makes every Plot
        /// child visible, hides the popups, drops CarouselControl2 children and passes the window
        /// to animator.ScaleIn with 400 and gradientOrigin.
        /// </summary>
        private void RefreshLayout()
        {
          try
          {
            if (!isAnimating)
            {
              return;
            }
            Width = initialWidth;
            Height = initialHeight;
            // This keeps the resize centred: with initialWidth 800 and ActualWidth 600, Left
            // becomes initialLeft - 100, and the same holds for Top.
            Left = initialLeft - (initialWidth - ActualWidth) / 2d;
            Top = initialTop - (initialHeight - ActualHeight) / 2d;
            Holder097.Invoke(this, null);
            Plot.Background = brushCanvas;
            Frame.Background = brushIdle;
            for (int index = 0; index < Plot.Children.Count; index++)
            {
              Plot.Children[index].Visibility = Visibility.Visible;
              Tooltip.Visibility = Visibility.Hidden;
              dataStore.Visibility = Visibility.Hidden;
              Preview.Visibility = Visibility.Hidden;
              sliderSeek.Visibility = Visibility.Hidden;
              buttonPlay.Visibility = Visibility.Hidden;
              statusPanel.Visibility = Visibility.Hidden;
              if (previousTarget != null)
              {
                previousTarget.Visibility = Visibility.Hidden;
              }
              cacheEnabled = !cacheEnabled;
              ServiceHolder115.Invoke(this, null, null);
              if (Plot.Children[index].GetType() == typeof(CarouselControl2))
              {
                // Removing a child shifts the later ones down by one, so index steps back to avoid
                // skipping the child that moves into this slot.
                Plot.Children.RemoveAt(index);
                index--;
              }
            }
            animator.ScaleIn((FrameworkElement) this, (FrameworkElement) this, 400, gradientOrigin, 0d, 1d);
            isAnimating = false;
          }
          catch (Exception e){errorLog.Write(e);}
        }
        /// <summary>
        /// Chooses an action by connectionId. Ids other than 1 to 7 match no case and do nothing.
        /// Only id 2 uses target, which it expects to be the Canvas the popup is placed against.
        /// Exceptions from any command are logged and not rethrown.
        /// </summary>
        private void Connect(int connectionId, Object target)
        {
          try
          {
            Canvas canvas;
            switch (connectionId)
            {
              case 4:
                OpenCommand.Invoke(this, null, null);
                // The image for item 4 follows IsPlaying as read after OpenCommand has run, so it
                // shows the state that command leaves behind.
                if (IsPlaying)
                {
                  card.SetItemImage(4, EmbeddedStrings.ReadEmbeddedString(4810));
                }
                else
                {
                  card.SetItemImage(4, EmbeddedStrings.ReadEmbeddedString(4831));
                }
                break;
              case 3:
                SaveCommand.Invoke(this, null, null);
                break;
              case 5:
                InstanceHolder1332.Invoke(this, null, null);
                break;
              case 2:
                canvas = target as Canvas;
                // This is a toggle: a click while the popup is already visible hides it.
                if (dataStore.Visibility != Visibility.Visible)
                {
                  dataStore.Visibility = Visibility.Visible;
                  // The popup overlaps the clicked canvas's right edge by 10 and is shifted
                  // up by half the height difference, so it is centred on it, and a further 20.
                  Canvas.SetLeft(dataStore, Canvas.GetLeft(canvas) + canvas.ActualWidth - 10d);
                  Canvas.SetTop(dataStore, Canvas.GetTop(canvas) - (dataStore.ActualHeight - canvas.ActualHeight) / 2d - 20d);
                  card.AutoPlay = true;
                  if (!AppSettings.DisableAnimations)
                  {
                    animator.ScaleIn((FrameworkElement) dataStore, (FrameworkElement) this, 100, new Point(0d, 0.5), 0d, 1d);
                  }
                }
                else
                {
                  dataStore.Hide();
                }
                break;
              case 1:
                ServiceHolder115.Invoke(this, null, null);
                break;
              case 6:
                StaticHolder69.Invoke(this, null, null);
                break;
              case 7:
                CloseWithAnimation();
                break;
            }
          }
          catch (Exception e){errorLog.Write(e);}
        }
        /// <summary>
        /// Toggles the commandBindings panel, using cacheEnabled as its open flag. When
        /// AutoClosePanel is set, the flag is forced true first, so every click takes the closing
        /// branch. Opening pins Thumbnail to Logo's top-left corner, shows the panel and loads a
        /// range into it that starts now, with the path and live mode chosen by IsLocked.
        /// </summary>
        internal void Image_MouseLeftButtonDown_1(Object sender, MouseButtonEventArgs e)
        {
          try
          {
            if (AppSettings.AutoClosePanel)
            {
              cacheEnabled = true;
            }
            if (cacheEnabled)
            {
              if (commandBindings != null)
              {
                commandBindings.CloseWithAnimation();
              }
              cacheEnabled = false;
              Thumbnail.Visibility = Visibility.Hidden;
            }else
            {
              // TranslatePoint maps Logo's origin into this window's coordinates, which gives the
              // canvas position for Thumbnail.
              Point point = Logo.TranslatePoint(new Point(0d, 0d), this);
              Canvas.SetLeft(Thumbnail, point.X);
              Canvas.SetTop(Thumbnail, point.Y);
              Thumbnail.Visibility = Visibility.Visible;
              commandBindings.Show();
              cacheEnabled = true;
              if (IsLocked)
              {
                ScheduleTagUpdate();
                ChildWindow window = commandBindings;
                string path = StaticHolder24.Invoke(AppSettings.DataDirectory, BitmapFactory.Resolve(EmbeddedStrings.ReadEmbeddedString(4852)));
                // start and now come from the same call. now is passed by ref to StaticHolder144
                // together with 10 to give the end of the range.
                DateTime start = ServiceHolder041.Invoke();
                DateTime now = ServiceHolder041.Invoke();
                window.LoadRange(path, start, StaticHolder144.Invoke(ref now, 10d));
              }
              else
              {
                // Unlocked mode turns the chart's live flag off before loading. The locked branch
                // leaves that flag as it was and schedules a tag update instead.
                commandBindings.Chart.IsLive = false;
                ChildWindow window = commandBindings;
                string path = StaticHolder24.Invoke(AppSettings.DataDirectory, BitmapFactory.Resolve(EmbeddedStrings.ReadEmbeddedString(4871)));
                DateTime start = ServiceHolder041.Invoke();
                DateTime now = ServiceHolder041.Invoke();
                window.LoadRange(path, start, StaticHolder144.Invoke(ref now, 10d));
              }
            }
          }
          catch (Exception ex){errorLog.Write(ex);}
        }
        internal void Image_MouseLeftButtonDown_2(Object sender, MouseButtonEventArgs e)
        {
          try
          {
            bool isrun = false;
            // Only one equalizer is allowed: an open DialogHost holding a CmdDialog counts as one.
            for (int i=0;i<Application.Current.Windows.Count;i++)
            {
              if (Application.Current.Windows[i].GetType() == typeof(DialogHost) && Application.Current.Windows[i].Content is CmdDialog)
              {
                isrun = true;
              }
            }
            if (!isrun)
            {
              CmdDialog neweq = new CmdDialog();
              // CmdDialog raises sendeq both for value changes and for the on/off switch, so either
              // one reapplies every band.
              neweq.sendeq += new CmdDialog.EqChanged(SetChartData);
              DialogHost scene = new DialogHost();
              neweq.Height = 320d;
              scene.Content = neweq;
              // Setting Owner keeps the dialog in front of this window and closes it when this
              // window closes. Show does not block.
              scene.Owner = this;
              scene.Show();
            }
          }
          catch (Exception ex){errorLog.Write(ex);}
        }
      /// <summary>
      /// Keeps the lists themselves, not copies, so UpdateChart and any later call read whatever
      /// they hold at that time.
      /// </summary>
      private void SetChartData(List<int> freqs, List<int> faders, bool eq_switch)
      {
        hasGroups = eq_switch;
        playedIndices = freqs;
        queueIndices = faders;
        UpdateChart();
      }

        /// <summary>
        /// Writes one parameter set per frequency to the handle at the same index in
        /// historyIndices, and does nothing while historyIndices is empty. historyIndices and
        /// queueIndices must have at least as many entries as playedIndices. There is no try here,
        /// so an index error reaches the code that raised the event.
        /// </summary>
        private void UpdateChart()
        {
          if (historyIndices.Count == 0)
          {
            return;
          }
          if (hasGroups)
          {
            equalizer.fBandwidth = 18f;
            for (int i = 0; i < playedIndices.Count; i++)
            {
              equalizer.fCenter = playedIndices[i];
              // Faders are scaled by 15/20: a fader of 20 gives a gain of 15, and -10 gives -7.5.
              equalizer.fGain = Convert.ToSingle(queueIndices[i] / 20d * 15d);
              Bass.BASS_FXSetParameters(historyIndices[i], equalizer);
            }
          }else
          {
            // When switched off, each band keeps its frequency but gets a gain of 0, and
            // fBandwidth keeps whatever value was last set.
            for (int i = 0; i < playedIndices.Count; i++)
            {
              equalizer.fCenter = playedIndices[i];
              equalizer.fGain = 0f;
              Bass.BASS_FXSetParameters(historyIndices[i], equalizer);
            }
          }
        }
        /// <summary>
        /// Replaces any existing selector with a new one, so this method leaves only one selector
        /// in Plot, with a single ApplyOrderFilter subscription.
        /// </summary>
        private void imgorder_MouseLeftButtonDown(Object sender, MouseButtonEventArgs e)
        {
          FrameworkElement img_sender = sender as FrameworkElement;
          if (previousTarget != null)
          {
            Plot.Children.Remove(previousTarget);
          }
          previousTarget = new PlaytypeSelector();
          previousTarget.PlaytypeSelected += new PlaytypeSelector.PlaytypeClickHandler(ApplyOrderFilter);
          previousTarget.Width = 110d;
          previousTarget.Height = 135d;
          // Placed 28 to the right of Sidebar's left edge and 8 below the clicked image's height
          // measured from Sidebar's top. A ZIndex of 1000 lifts it above Plot children with lower
          // ZIndex.
          Canvas.SetLeft(previousTarget, Canvas.GetLeft(Sidebar) + 3d + 25d);
          Canvas.SetTop(previousTarget, Canvas.GetTop(Sidebar) + img_sender.ActualHeight + 8d);
          Plot.Children.Add(previousTarget);
          Panel.SetZIndex(previousTarget, 1000);
          previousTarget.Show();
        }
        /// <summary>
        /// Compares the chosen name with four embedded strings. A match sets displayMode and the
        /// zoomButton icon, and an unknown name leaves both unchanged. string.Equals with two
        /// strings is ordinal and case-sensitive.
        /// </summary>
        private void ApplyOrderFilter(string orderType)
        {
          if (string.Equals(orderType, EmbeddedStrings.ReadEmbeddedString(1637)))
          {
            displayMode = MainWindow.DisplayMode.Starting;
            zoomButton.Source = errorLog.LoadImage(EmbeddedStrings.ReadEmbeddedString(4890));
          }
          if (string.Equals(orderType, EmbeddedStrings.ReadEmbeddedString(1279)))
          {
            displayMode = MainWindow.DisplayMode.Running;
            zoomButton.Source = errorLog.LoadImage(EmbeddedStrings.ReadEmbeddedString(4919));
          }
          if (string.Equals(orderType, EmbeddedStrings.ReadEmbeddedString(2087)))
          {
            zoomButton.Source = errorLog.LoadImage(EmbeddedStrings.ReadEmbeddedString(4948));
            displayMode = MainWindow.DisplayMode.Idle;
          }
          if (string.Equals(orderType, EmbeddedStrings.ReadEmbeddedString(2078)))
          {
            zoomButton.Source = errorLog.LoadImage(EmbeddedStrings.ReadEmbeddedString(4977));
            displayMode = MainWindow.DisplayMode.Stopped;
          }
        }
        /// <summary>
        /// The same toggle as Connect's id 2, but placed against Sidebar using the clicked image's
        /// size.
        /// </summary>
        private void imgvol_MouseLeftButtonDown(Object sender, MouseButtonEventArgs e)
        {
          if (dataStore.Visibility != Visibility.Visible)
          {
            FrameworkElement img_sender = sender as FrameworkElement;
            dataStore.Visibility = Visibility.Visible;
            Canvas.SetLeft(dataStore, Canvas.GetLeft(Sidebar) + img_sender.ActualWidth - 10d + 2d);
            // With a popup 120 high and an image 20 high, Top is Sidebar's top + 5 - 50, that is
            // 45 above Sidebar's top.
            Canvas.SetTop(dataStore, Canvas.GetTop(Sidebar) + 5d - (dataStore.ActualHeight - img_sender.ActualHeight) / 2d);
            if (!AppSettings.DisableAnimations)
            {
              animator.ScaleIn((FrameworkElement) dataStore, (FrameworkElement) this, 100, new Point(0d, 0.5), 0d, 1d);
            }
          }else
          {
            dataStore.Hide();
          }
        }
        private void HandleFooterAction(double volume)
        {
          try
          {
            // The popup's 0 to 100 becomes the 0 to 10000 of the volume BASS gives every stream,
            // so the next track plays at it too. It is saved where RestoreWindowState reads it.
            Bass.BASS_SetConfig(BASSConfig.BASS_CONFIG_GVOL_STREAM, Convert.ToInt32(volume * 100d));
            // The stored value is the double as received, so 35 is saved as 35 while BASS gets
            // 3500.
            Dictionary<string, object> values = new Dictionary<string, object>();
            values.Add(EmbeddedStrings.ReadEmbeddedString(1630), volume);
            SqliteHelper.Update(EmbeddedStrings.ReadEmbeddedString(1197), values, EmbeddedStrings.ReadEmbeddedString(1241));
          }
          catch (Exception e){errorLog.Write(e);}
        }
        /// <summary>
        /// volume / 100f is float division, so 75 gives 0.75 rather than the 0 that integer
        /// division would give.
        /// </summary>
        private void InitFirstPlayMusic(int volume, bool muted)
        {
          // Sets the new stream's own volume (0 to 100) before it first plays; muted starts it
          // silent.
          Bass.BASS_ChannelSetAttribute(streamHandle, BASSAttribute.BASS_ATTRIB_VOL, muted ? 0f : volume / 100f);
        }

	}
}
