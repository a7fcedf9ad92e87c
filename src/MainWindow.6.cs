/*
 * Plays audio CD tracks through BASS and keeps the window's progress display, spectrum drawing and
 * transport buttons in step with the playing channel. LoadTrack replaces the current stream and
 * starts the timer. Each tick is marshalled onto the UI thread, where UpdateProgress advances to
 * the next page once the channel stops, refreshes the child window's time every third tick, draws
 * the spectrum and moves the slider marker. The play button, drag handlers and SeekToPosition all
 * stop the timer while they change state or position and restart it afterwards, so no tick runs
 * against a half-changed position.
 */
namespace App
{
    using System;
    using System.Timers;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Threading;
    using Un4seen.Bass;
    using Un4seen.Bass.AddOn.Cd;
    using Un4seen.Bass.Misc;
    
    public partial class MainWindow : Window, IComponentConnector
    {
        private void LoadTrack(string trackNumber)
        {
            try
            {
                // The track number is one-based text and BASS CD tracks are zero-based, so "1"
                // becomes index 0. Non-numeric text throws here, before any state changes, and the
                // exception is logged.
                int index = Convert.ToInt32(trackNumber) - 1;
                fallbackIndex = index;
                currentIndex = index;
                // The previous stream is stopped and freed before the handle is overwritten, so
                // only one channel is held at a time.
                Bass.BASS_ChannelStop(streamHandle);
                Bass.BASS_StreamFree(streamHandle);
                streamHandle = BassCd.BASS_CD_StreamCreate(ownerHandle, index, BASSFlag.BASS_DEFAULT);
                Bass.BASS_ChannelPlay(streamHandle, false);
                currentFileName = EmbeddedStrings.ReadEmbeddedString(2863) + trackNumber;
                currentTitle = "";
                currentAlbum = "";
                // The track length in seconds is formatted and stored in authorName. The other
                // metadata fields are cleared because a CD track here carries no tags.
                authorName = Utils.FixTimespan(BassCd.BASS_CD_GetTrackLength(ownerHandle, index), EmbeddedStrings.ReadEmbeddedString(4102));
                currentGenre = "";
                PreviewImage.Source = DefaultCoverImage;
                statusText.Text = currentFileName;
                autoAdvanceTimer.Start();
                // IsPlaying is false while the channel plays and true while it is paused, as the
                // play button's toggle below also shows.
                IsPlaying = false;
            }
            catch (Exception ex)
            {
                errorLog.WriteLog(ex);
            }
        }
        private void timerUpdate_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping first means no second tick can queue while this one waits for the UI
            // thread. UpdateProgress restarts the timer.
            autoAdvanceTimer.Stop();
            // The timer raises Elapsed off the UI thread, so the WPF controls are only touched
            // inside the dispatcher call.
            base.Dispatcher.Invoke(DispatcherPriority.Normal, new UpdateCallback(UpdateProgress));
        }
        private void UpdateProgress()
        {
            // The timer restarts before any early return. The paused and stopped branches below
            // then stop it again.
            autoAdvanceTimer.Start();
            if (isUpdateSuspended)
            {
                return;
            }
            BASSActive active = Bass.BASS_ChannelIsActive(streamHandle);
            // A tick that was already waiting when the user paused finds the channel paused; it
            // stops the timer again rather than advancing.
            if (active == BASSActive.BASS_ACTIVE_PAUSED)
            {
                autoAdvanceTimer.Stop();
                return;
            }
            // Any other state, such as stopped, means the track has ended, so playback moves on to
            // the next page instead of updating the display.
            if (active != BASSActive.BASS_ACTIVE_PLAYING && active != BASSActive.BASS_ACTIVE_STALLED)
            {
                autoAdvanceTimer.Stop();
                MoveToNextPage();
                return;
            }
            tickCounter++;
            // The child window is refreshed on every third tick only. The counter is reset to 0 by
            // seeks and drag starts.
            if (tickCounter == 3)
            {
                tickCounter = 0;
                if (cacheEnabled)
                {
                    // Compares the last three characters of tableName with a fixed value. On a
                    // match the child window shows a ten-second notice instead of the elapsed
                    // time.
                    if (string.Equals(tableName.Substring(tableName.Length - 3, 3), EmbeddedStrings.ReadEmbeddedString(2100)))
                    {
                        ChildWindow window = commandBindings;
                        string text = BitmapFactory.GetText(EmbeddedStrings.ReadEmbeddedString(4168));
                        DateTime start = DateTime.Now;
                        DateTime now = DateTime.Now;
                        window.ShowNotice(text, start, now.AddSeconds(10d));
                    }
                    else
                    {
                        long elapsedBytes = Bass.BASS_ChannelGetPosition(streamHandle);
                        // The position is read in bytes and converted to seconds for display.
                        double elapsedSeconds = Bass.BASS_ChannelBytes2Seconds(streamHandle, elapsedBytes);
                        commandBindings.SetTime(Utils.FixTimespan(elapsedSeconds, EmbeddedStrings.ReadEmbeddedString(4187)));
                    }
                }
            }
            if (!AppSettings.HideSpectrum)
            {
                DrawSpectrum();
            }
            base.Title = statusText.Text + EmbeddedStrings.ReadEmbeddedString(4206) + AppSettings.AppName + EmbeddedStrings.ReadEmbeddedString(4213);
            // While animating, the ring in DrawSpectrum stands in for the slider, so the marker is
            // left alone.
            if (isAnimating)
            {
                return;
            }
            long length = Bass.BASS_ChannelGetLength(streamHandle);
            long position = Bass.BASS_ChannelGetPosition(streamHandle);
            // Slider values are byte offsets. Maximum is only assigned when the length changes, so
            // the slider is not disturbed on every tick.
            if (Marker.Slider.Maximum != length)
            {
                Marker.Slider.Maximum = length;
            }
            Marker.Slider.Value = position;
            UpdateMarker(position);
        }
        private void DrawSpectrum()
        {
            try
            {
                if (isAnimating)
                {
                    // The brush is picked from the detected level in steps of 0.05. For example,
                    // 0.27 falls in [0.25, 0.3) and gets the third brush. Levels in [0.05, 0.15)
                    // share one brush, and levels below 0.05 leave the fill unchanged.
                    float level = visualizer.DetectFrequency(streamHandle, 10, 100, true);
                    if (level >= 0.35)
                    {
                        card.RingEllipse.Fill = Holder049.Get();
                    }
                    if (level >= 0.3 && level < 0.35)
                    {
                        card.RingEllipse.Fill = InstanceHolder087.Get();
                    }
                    if (level >= 0.25 && level < 0.3)
                    {
                        card.RingEllipse.Fill = BrushHolder.Get();
                    }
                    if (level >= 0.2 && level < 0.25)
                    {
                        card.RingEllipse.Fill = Holder0422.Get();
                    }
                    if (level >= 0.15 && level < 0.2)
                    {
                        card.RingEllipse.Fill = Holder072.Get();
                    }
                    if (level >= 0.1 && level < 0.15)
                    {
                        card.RingEllipse.Fill = HoverBrushProvider.Get();
                    }
                    if (level >= 0.05 && level < 0.1)
                    {
                        card.RingEllipse.Fill = HoverBrushProvider.Get();
                    }
                    return;
                }
                System.Drawing.Bitmap bitmap = null;
                bitmap = visualizer.CreateSpectrumLinePeak(streamHandle, (int)Icon.ActualWidth, (int)Icon.ActualHeight, ColorHolder.Get(), ColorHolder.Get(), InstanceHolder6.Get(), StaticHolder153.Get(), 5, 5, 5, 10, false, false, false);
                // ToImageSource copies the pixels, so the drawing bitmap is released right after.
                using (bitmap)
                {
                    Icon.Source = errorLog.ToImageSource(bitmap);
                }
                PageElement element = null;
                // The thumbnail for the playing track is drawn only when that track is on the
                // visible page, between baseIndex and lastIndex. For example, with baseIndex 10
                // and currentIndex 12 it is child 2.
                if (currentIndex >= baseIndex && currentIndex <= lastIndex && string.Equals(tableName, columnName))
                {
                    element = thumbnailPanel.Children[currentIndex - baseIndex] as PageElement;
                    System.Drawing.Bitmap elementBitmap = null;
                    elementBitmap = visualizer.CreateSpectrumLine(streamHandle, (int)element.Icon.ActualWidth, (int)element.Icon.ActualHeight, ServiceHolder125.Get(), ColorHolder.Get(), StaticHolder153.Get(), 5, 5, false, false, true);
                    using (elementBitmap)
                    {
                        element.Icon.Source = errorLog.ToImageSource(elementBitmap);
                    }
                    visualizer.DetectFrequency(streamHandle, 10, 100, true);
                    PageElement currentElement = thumbnailPanel.Children[currentIndex - baseIndex] as PageElement;
                    currentElement.BackgroundImage.Source = StaticHolder47.Get();
                }
            }
            catch
            {
            }
        }
        internal void Image_MouseLeftButtonDown_3(object sender, MouseButtonEventArgs e)
        {
            // When unlocked, tableName is switched to columnName before the page moves.
            if (!IsLocked && tableName != columnName)
            {
                tableName = columnName;
            }
            MoveToNextPage();
        }
        internal void Image_MouseLeftButtonDown_4(object sender, MouseButtonEventArgs e)
        {
            if (!IsLocked && tableName != columnName)
            {
                tableName = columnName;
            }
            MoveToPreviousPage();
        }
        internal void imgplay_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // An empty page has nothing to play or advance to.
                if (thumbnailPanel.Children.Count == 0)
                {
                    return;
                }
                // When unlocked, the button advances the page instead of toggling pause.
                if (!IsLocked)
                {
                    if (tableName != columnName)
                    {
                        tableName = columnName;
                    }
                    MoveToNextPage();
                    return;
                }
                // IsPlaying true means paused, so this branch resumes the channel and restarts the
                // timer.
                if (IsPlaying)
                {
                    Bass.BASS_ChannelPlay(streamHandle, false);
                    autoAdvanceTimer.Start();
                    IsPlaying = false;
                    logoImage.Source = errorLog.LoadImage(EmbeddedStrings.ReadEmbeddedString(3841));
                    if (cacheEnabled)
                    {
                        commandBindings.PlayImage.Source = errorLog.LoadImage(EmbeddedStrings.ReadEmbeddedString(3868));
                    }
                    return;
                }
                // The timer stops before the pause, so no tick sees a half-changed state.
                autoAdvanceTimer.Stop();
                Bass.BASS_ChannelPause(streamHandle);
                IsPlaying = true;
                logoImage.Source = errorLog.LoadImage(EmbeddedStrings.ReadEmbeddedString(3759));
                logoImage.ToolTip = BitmapFactory.GetText(EmbeddedStrings.ReadEmbeddedString(4218));
                if (cacheEnabled)
                {
                    commandBindings.PlayImage.Source = errorLog.LoadImage(EmbeddedStrings.ReadEmbeddedString(3784));
                }
            }
            catch (Exception ex)
            {
                errorLog.WriteLog(ex);
            }
        }
        private void slider_DragStarted(object sender, DragStartedEventArgs e)
        {
            // The timer stays stopped for the whole drag, so ticks do not move the marker back
            // under the pointer.
            tickCounter = 0;
            autoAdvanceTimer.Stop();
            isDragging = true;
        }
        private void slider_DragDelta(object sender, DragDeltaEventArgs e)
        {
            double ratio = Marker.Slider.Maximum / Marker.ActualWidth;
            // The pixel offset is scaled to bytes. For example, a Maximum of 1,000,000 over a
            // 500-pixel-wide marker gives 2000 bytes per pixel, so a 10-pixel change from Value
            // 300,000 yields 320,000.
            long position = Convert.ToInt64(e.HorizontalChange * ratio + Marker.Slider.Value);
            // The result is clamped to [0, Maximum] before the marker is moved.
            if (position > Marker.Slider.Maximum)
            {
                position = (long)Marker.Slider.Maximum;
            }
            if (position <= 0)
            {
                position = 0L;
            }
            UpdateMarker(position);
        }
        private void slider_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            isDragging = false;
            autoAdvanceTimer.Start();
        }
        private void ResetPosition()
        {
            SeekToPosition();
        }
        private void SeekToPosition()
        {
            try
            {
                tickCounter = 0;
                autoAdvanceTimer.Stop();
                Point point = Mouse.GetPosition(Marker);
                // A click left of the bar maps to one pixel in and a click right of it maps to one
                // pixel short of the end, so the position stays inside the track.
                if (point.X < 0.0)
                {
                    point.X = 1.0;
                }
                if (point.X > Marker.ActualWidth)
                {
                    point.X = Marker.ActualWidth - 1.0;
                }
                // The pointer's fraction of the width is scaled to bytes. For example, X 100 on a
                // 400-pixel bar with Maximum 8,000,000 gives 2,000,000.
                long position = (long)(point.X / Marker.ActualWidth * Marker.Slider.Maximum);
                Marker.Slider.Value = position;
                // The slider and the channel get the same byte offset, so the next tick reads back
                // a matching position.
                Bass.BASS_ChannelSetPosition(streamHandle, position);
                autoAdvanceTimer.Start();
                UpdateMarker(position);
            }
            catch (Exception ex)
            {
                errorLog.WriteLog(ex);
            }
        }
    }
}
