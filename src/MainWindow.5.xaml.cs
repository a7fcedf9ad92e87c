/*
 * Starts playback of the current playlist row. RefreshTrackView scrolls the chart so the row is in
 * view, reads the row's path column, and passes it to LoadTrack or LoadStream depending on
 * isLocalSource. It then updates the highlight and logo and attaches sixteen parametric EQ effects
 * to the new channel. LoadStream frees the previous BASS channel, picks a decoder from the
 * lowercased extension and from whether the path begins with a remote prefix, and falls back to
 * the generic BASS creator. streamHandle is shared by both methods, so the EQ handles in
 * historyIndices belong to whichever channel it holds after loading.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Un4seen.Bass;
using Un4seen.Bass.AddOn.Ape;
using Un4seen.Bass.AddOn.Flac;
using Un4seen.Bass.AddOn.Midi;

namespace App
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {
        #region 播放相关的功能
        /// <summary>
        /// Added to a zero-based row index so the computed height reaches the bottom edge of that
        /// row.
        /// </summary>
        private const int DefaultPlayInterval = 1;

        /// <summary>
        /// 播放音乐
        /// </summary>
        private void RefreshTrackView()
        {
            try
            {
                // For example, index 4 with itemHeight 30 gives 150, the bottom of the fifth row.
                double vHeightValue = (currentIndex + DefaultPlayInterval) * itemHeight;
                // When tableName equals columnName, the scroll position follows fallbackIndex
                // instead of currentIndex.
                if (string.Equals(tableName, columnName))
                {
                    vHeightValue = (fallbackIndex + DefaultPlayInterval) * itemHeight;
                }
                //如果当前行超出屏幕以下或在屏幕以上
                if (vHeightValue > ChartScroller.ActualHeight + scrollOffset ||
                    vHeightValue < scrollOffset + itemHeight)
                {
                    // Centres the row vertically: a height of 900 in a 400-high scroller gives
                    // offset 700; rows near the top would go negative and are clamped to 0.
                    var vOffSetH = vHeightValue - (ChartScroller.ActualHeight / 2);
                    if (vOffSetH < 0)
                        vOffSetH = 0;
                    // scrollOffset is updated here so the next visibility test uses the new
                    // position without reading it back from the scroller.
                    scrollOffset = vOffSetH;
                    ChartScroller.ScrollToVerticalOffset(vOffSetH);
                }//将歌曲显示在垂直方向上的中间处
                ShowPage();
                // The row is always taken from currentIndex, even when the scroll used
                // fallbackIndex.
                var vRow = dataSet.Tables[tableName].Rows[currentIndex];
                var vPath = vRow[EmbeddedStrings.ReadEmbeddedString(2466)].ToString();

                // Marker is enabled before loading and checked again afterwards; if it is disabled
                // during loading, the highlight, logo and EQ setup below are skipped.
                Marker.IsEnabled = true;
                if (isLocalSource)
                {
                    LoadTrack(vPath);
                }
                else
                {
                    LoadStream(vPath);
                    if (cacheEnabled)
                    {
                        commandBindings.Start();
                    }
                }

                if (!Marker.IsEnabled)
                {
                    return;
                }

                MainApplication.DoEvents();
                TargetPosition.Visibility = Visibility.Visible;
                if (!AppSettings.HideDetails)
                {
                    ViewportOffset.Visibility = Visibility.Visible;
                    ViewportOffset.RunPulseSequence();
                }

                // Highlight moves only when the shown table matches and the segment has changed;
                // the old segment's text is reset to brushBackground first.
                if (tableName == columnName && currentSegment != pageItems)
                {
                    if (currentSegment != null)
                    {
                        currentSegment.mainTextBlock.Foreground = brushBackground;
                        currentSegment.ResetHighlight();
                    }
                    currentSegment = pageItems;
                    currentSegment.UpdateHighlight();
                }

                IsLocked = true;
                logoImage.Source = BitmapFactory.Load(EmbeddedStrings.ReadEmbeddedString(3822));
                logoImage.ToolTip = errorLog.GetText(EmbeddedStrings.ReadEmbeddedString(3841));
                if (cacheEnabled)
                {
                    commandBindings.logoImage.ToolTip = errorLog.GetText(EmbeddedStrings.ReadEmbeddedString(3868));
                }
                //以下是均衡器效果  一共16个
                historyIndices.Clear();
                // historyIndices is cleared first so it holds only the effects for the current
                // stream; each call adds a DX8 parametric EQ at priority 0, and a failed call's
                // zero handle is added as well.
                for (var nLop = 0; nLop < 16; nLop++)
                {
                    var fx = Bass.BASS_ChannelSetFX(streamHandle, BASSFXType.BASS_FX_DX8_PARAMEQ, 0);
                    historyIndices.Add(fx);
                }
                // Runs after all sixteen effect handles are collected.
                UpdateChart();
            }
            catch (Exception ex)//异常
            {
                // Exceptions here are only logged and playback does not advance, unlike in
                // LoadStream.
                errorLog.WriteLog(ex);
            }
        }

        /// <summary>
        /// 播放歌曲
        /// </summary>
        /// <param name="strPath"></param>
        private void LoadStream(string strPath)
        {
            // Carries the path and window for the message queued at the end of a successful load.
            var context = new LoadContext();
            context.message = strPath;
            context.owner = this;
            try
            {
                // Takes the text from the last occurrence of the separator string to the end,
                // lowercased; if the separator is absent, LastIndexOf gives -1 and Substring
                // throws into the catch, which skips to the next track.
                var strTmp = strPath.Substring(strPath.LastIndexOf(EmbeddedStrings.ReadEmbeddedString(1118)),
                    strPath.Length - strPath.LastIndexOf(EmbeddedStrings.ReadEmbeddedString(1118))).ToLower();  //文件的后缀名

                PreviewImage.Source = new BitmapImage();
                // The previous channel is stopped and freed before streamHandle is overwritten by
                // the new stream.
                Bass.BASS_ChannelStop(streamHandle);
                Bass.BASS_StreamFree(streamHandle);

                var isRemote = false;
                // Compares the first seven lowercased characters; a path shorter than seven
                // characters throws into the catch.
                if (strPath.ToLower().Substring(0, 7) == EmbeddedStrings.ReadEmbeddedString(3887))
                {
                    isRemote = true;
                }

                // Set by any extension branch that created a stream, so the generic fallback below
                // is skipped.
                var isOpenFilFlag = false;
                if (strTmp == EmbeddedStrings.ReadEmbeddedString(3902))
                {
                    // APE uses only the file creator, whatever isRemote is.
                    streamHandle = BassApe.BASS_APE_StreamCreateFile(strPath, 0L, 0L, BASSFlag.BASS_DEFAULT);
                    isOpenFilFlag = true;
                }

                if (strTmp == EmbeddedStrings.ReadEmbeddedString(3911) ||
                    strTmp == EmbeddedStrings.ReadEmbeddedString(3920))
                {
                    if (!isRemote)
                    {
                        var fileInfo = new FileInfo(strPath);
                        streamHandle = BassMidi.BASS_MIDI_StreamCreateFile(strPath, 0L, fileInfo.Length, BASSFlag.BASS_DEFAULT, 0);
                    }
                    else
                    {
                        streamHandle = BassMidi.BASS_MIDI_StreamCreateURL(strPath, 0, BASSFlag.BASS_DEFAULT,
                                                                         downloadProc, IntPtr.Zero, 44100);
                    }
                    // If the soundfont file is missing from the data directory, it is written out
                    // from the manifest resource named after the assembly plus a suffix.
                    if (!File.Exists(string.Concat(AppSettings.DataDirectory, EmbeddedStrings.ReadEmbeddedString(3931))))
                    {
                        var assembly = Assembly.GetExecutingAssembly();
                        Stream buf = null;
                        try
                        {
                            buf = assembly.GetManifestResourceStream(string.Concat(assembly.GetName().Name, EmbeddedStrings.ReadEmbeddedString(3962)));
                        }
                        catch (Exception)
                        {
                        }
                        var b = new byte[(int)buf.Length];
                        buf.Read(b, 0, b.Length);
                        var vPath = EmbeddedStrings.ReadEmbeddedString(3993);
                        var vFile = new FileStream(string.Concat(AppSettings.DataDirectory, EmbeddedStrings.ReadEmbeddedString(4008), vPath), FileMode.CreateNew);
                        var writers = new BinaryWriter(vFile);
                        vFile.Write(b, 0, b.Length);
                        vFile.Dispose();
                        writers.Close();
                        buf.Dispose();
                    }

                    // The MIDI channel is started here before its font is attached, and it is
                    // played again further down.
                    Bass.BASS_ChannelPlay(streamHandle, false);
                    var fontHandle = BassMidi.BASS_MIDI_FontInit(string.Concat(AppSettings.DataDirectory, EmbeddedStrings.ReadEmbeddedString(3931)));
                    var fonts = new[]
                                    {
                                        new BASS_MIDI_FONT(fontHandle, -1, 0)
                                    };
                    // Preset -1 and bank 0 apply the loaded font to every preset of the stream.
                    BassMidi.BASS_MIDI_StreamSetFonts(streamHandle, fonts, fonts.Length);
                    isOpenFilFlag = true;
                }

                if (strTmp == EmbeddedStrings.ReadEmbeddedString(4025))
                {
                    if (!isRemote)
                    {
                        var fileInfo = new FileInfo(strPath);
                        streamHandle = BassFlac.BASS_FLAC_StreamCreateFile(strPath, 0L, fileInfo.Length, BASSFlag.BASS_DEFAULT);
                    }
                    else
                    {
                        streamHandle = BassFlac.BASS_FLAC_StreamCreateURL(strPath, 0,
                                                                         BASSFlag.BASS_DEFAULT, downloadProc, IntPtr.Zero);
                    }
                    isOpenFilFlag = true;
                }

                if (!isOpenFilFlag)
                {
                    if (!isRemote)
                    {
                        // Local files are prescanned; remote ones are opened with status reporting
                        // and downloadProc.
                        streamHandle = Bass.BASS_StreamCreateFile(strPath, 0L, 0L, BASSFlag.BASS_STREAM_PRESCAN);
                    }
                    else
                    {
                        streamHandle = Bass.BASS_StreamCreateURL(strPath, 0, BASSFlag.BASS_STREAM_STATUS, downloadProc, IntPtr.Zero);
                    }
                }

                //如果都打不开则播放下一首
                if (streamHandle == 0)
                {
                    // A zero handle means every creator failed, so the row is marked and playback
                    // moves on.
                    MarkRowPlaying();
                    MoveToNextPage();
                    return;
                }

                if (isMuted)
                {
                    InitFirstPlayMusic(0, true);
                }

                Bass.BASS_ChannelPlay(streamHandle, false);//播放歌曲
                // The timer starts only after the channel is playing.
                autoAdvanceTimer.Start();
                IsPlaying = false;
                // Queued at Normal priority, so the message runs after this method returns.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(context.ShowMessage));
            }
            catch (Exception ex)//出错的话,
            {
                // Any failure while loading also advances to the next track.
                errorLog.WriteLog(ex);
                MarkRowPlaying();
                MoveToNextPage();
            }
        }
        #endregion
    }
}
