using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using Un4seen.Bass;

namespace App
{
  public partial class MainWindow : Window
  {
    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      // Hide on load
      Visibility = Visibility.Hidden;
      try
      {
        CreateKeyframes();
        // Each handler is removed before it is added, so if Loaded fires again the handler is
        // still attached only once. The same pattern is used for every subscription below.
        commandBindings.HideRequested -= ResetAndHide;
        commandBindings.HideRequested += ResetAndHide;
        commandBindings.CommandReceived -= HandleCommand;
        commandBindings.CommandReceived += HandleCommand;
        commandBindings.KeyPressed -= HandleKeyDown;
        commandBindings.KeyPressed += HandleKeyDown;
        Tooltip.SavePing -= new PlayerControl.SavePingHandler(AnimateBar);
        Tooltip.SavePing += new PlayerControl.SavePingHandler(AnimateBar);
        Marker.ResetRequested -= ResetPosition;
        Marker.ResetRequested += ResetPosition;
        sliderSeek.ColorSelected -= new ColorPickerPanel.ColorSelectedHandler(ShowImage);
        sliderSeek.ColorSelected += new ColorPickerPanel.ColorSelectedHandler(ShowImage);
        Marker.Slider.IsMoveToPointEnabled = true;
        Marker.Slider.Value = 0;
        outputHandle = new WindowInteropHelper(this).Handle;
        // A second launch sends its file here with WM_COPYDATA (MainApplication.OnStartup); the
        // filter lets it through when this instance runs elevated.
        ChangeWindowMessageFilter(CopyDataMessage, 1);
        HwndSource.FromHwnd(outputHandle).RemoveHook(ReceiveCopyData);
        HwndSource.FromHwnd(outputHandle).AddHook(ReceiveCopyData);
        // Bass.Net registration is done before any Bass call.
        BassNet.Registration(EmbeddedStrings.ReadEmbeddedString(550), EmbeddedStrings.ReadEmbeddedString(585));
        // Device -1 is the default output at 44100 Hz. It is bound to the window handle taken
        // above. A failed init only shows a message; the plugin loads and the rest of setup still
        // run.
        if (!Bass.BASS_Init(-1, 44100, BASSInit.BASS_DEVICE_DEFAULT, outputHandle))
        {
          MessageBox.Show(this, BitmapFactory.FormatMessage(EmbeddedStrings.ReadEmbeddedString(614)));
        }
        Bass.BASS_PluginLoad(EmbeddedStrings.ReadEmbeddedString(627));
        Bass.BASS_PluginLoad(EmbeddedStrings.ReadEmbeddedString(650));
        Bass.BASS_PluginLoad(EmbeddedStrings.ReadEmbeddedString(675));
        Bass.BASS_PluginLoad(EmbeddedStrings.ReadEmbeddedString(696));
        Bass.BASS_PluginLoad(EmbeddedStrings.ReadEmbeddedString(721));
        Bass.BASS_ChannelSetAttribute(streamHandle, BASSAttribute.BASS_ATTRIB_TEMPO_FREQ, 1f);
        autoAdvanceTimer.Interval = 150;
        autoAdvanceTimer.Elapsed -= new System.Timers.ElapsedEventHandler(timerUpdate_Elapsed);
        autoAdvanceTimer.Elapsed += new System.Timers.ElapsedEventHandler(timerUpdate_Elapsed);
        dataStore.ActionRequested -= HandleFooterAction;
        dataStore.ActionRequested += HandleFooterAction;
        buttonPlay.CommandRequested -= ExecuteCommand;
        buttonPlay.CommandRequested += ExecuteCommand;
        imageBrushBackdrop = new ImageBrush();
        brushIdle = errorLog.GetBrush(EmbeddedStrings.ReadEmbeddedString(746));
        brushBackground = new SolidColorBrush(Colors.Transparent);
        brushAccent = new ImageBrush(errorLog.LoadImage(EmbeddedStrings.ReadEmbeddedString(141)));
        brushAccentDark = new ImageBrush(errorLog.LoadImage(EmbeddedStrings.ReadEmbeddedString(141)));
        brushCanvas = Brushes.Transparent;
        Plot.Background = brushCanvas;
        PreviewImage.SetValue(RenderOptions.BitmapScalingModeProperty, BitmapScalingMode.HighQuality);
        brushHover = new ImageBrush(errorLog.LoadImage(EmbeddedStrings.ReadEmbeddedString(765)));
        brushTimeline = errorLog.GetBrush(EmbeddedStrings.ReadEmbeddedString(788));
        brushPlayedTrack = new ImageBrush(errorLog.LoadImage(EmbeddedStrings.ReadEmbeddedString(807)));
        brushMarker = new ImageBrush(errorLog.LoadImage(EmbeddedStrings.ReadEmbeddedString(807)));
        brushSeek = errorLog.GetBrush(EmbeddedStrings.ReadEmbeddedString(830));
        brushText = errorLog.GetBrush(EmbeddedStrings.ReadEmbeddedString(849));
        MiddleText.Foreground = Brushes.White;
        BottomText.Foreground = Brushes.White;
        textTotal.Foreground = Brushes.White;
        textElapsed.Foreground = Brushes.White;
        DefaultCoverImage = errorLog.LoadImage(EmbeddedStrings.ReadEmbeddedString(868));
        statusText.Text = AppSettings.AppName;
        imagePlay = errorLog.LoadImage(EmbeddedStrings.ReadEmbeddedString(893));
        imagePause = errorLog.LoadImage(EmbeddedStrings.ReadEmbeddedString(914));
        ViewportOffset.Visibility = Visibility.Hidden;
        textStatus.Text = AppSettings.AppName + EmbeddedStrings.ReadEmbeddedString(939) + AppSettings.Version;
        Title = AppSettings.AppName;
        errorLog.RefreshState();
        RestoreWindowState();
        UpdateLayout();
        // The resize handles go on LayoutRoot, sized from the restored window.
        templateHost = new ResizeAdorner(this, (ControlTemplate)FindResource("ResizeThumbTemplate"));
        // The count is the rows that fit below ContentCanvas, rounded up, plus one. For example, a
        // height of 1080, a top of 120 and an itemHeight of 40 give ceil(960 / 40) + 1 = 25.
        maxPages = Convert.ToInt32(Math.Ceiling((SystemParameters.PrimaryScreenHeight - Canvas.GetTop(ContentCanvas)) / itemHeight)) + 1;
        LoadResults();
        LoadEntries();
        LoadPages();
        // This needs at least one child in EntryPanel. Otherwise it throws, and the outer catch
        // skips everything after it.
        Point origin = EntryPanel.Children[0].TranslatePoint(new Point(1.0, 0.0), this);
        Canvas.SetLeft(canvasProgress, origin.X);
        Canvas.SetTop(canvasProgress, origin.Y + canvasProgress.Height);
        // The saved table is reselected only when tableName is set and NeedsUpdate is true. Every
        // view with a matching TableName is clicked. In any other case the first entry is
        // selected.
        if (tableName != "" && errorLog.NeedsUpdate())
        {
          for (int i = 0; i < EntryPanel.Children.Count; i++)
          {
            PlaylistView view = EntryPanel.Children[i] as PlaylistView;
            if (tableName == view.Name)
              tb_MouseLeftButtonDown(EntryPanel.Children[i], null);
          }
        }
        else
        {
          tb_MouseLeftButtonDown(EntryPanel.Children[0], null);
        }
        ContentRendered += new EventHandler(MainWindow_ContentRendered);
        animateEnabled = true;
        if (AppSettings.IsPortable)
        {
          if (errorLog.NeedsUpdate())
            textStatus.Text = textStatus.Text + EmbeddedStrings.ReadEmbeddedString(942);
          else
            textStatus.Text = textStatus.Text + EmbeddedStrings.ReadEmbeddedString(965);
          Logo.Visibility = Visibility.Collapsed;
        }
        // File associations are registered only in the non-portable mode.
        if (!AppSettings.IsPortable)
        {
          string extensions = EmbeddedStrings.ReadEmbeddedString(996);
          string[] set = extensions.Split(new char[] { ',' });
          for (int i = 0; i < set.Length; i++)
          {
            // Each extension has its own try block, so one failed registration does not stop the
            // rest.
            try
            {
              FileTypeRegistrar registrar = new FileTypeRegistrar();
              registrar.Register(set[i], AppSettings.AppDirectory + EmbeddedStrings.ReadEmbeddedString(1087) + AppSettings.ExecutableName, EmbeddedStrings.ReadEmbeddedString(1090) + set[i], AppSettings.AppDirectory + EmbeddedStrings.ReadEmbeddedString(1103) + set[i].Replace(EmbeddedStrings.ReadEmbeddedString(1118), "") + EmbeddedStrings.ReadEmbeddedString(1121), AppSettings.AppName);
            }
            catch { }
          }
        }
      }
      catch (Exception exception)
      {
        // Any failure above only gets logged, and the setup steps after it do not run.
        errorLog.LogException(exception);
      }
    }

    /// <summary>
    /// Hands the path that a second launch sends to the player, as a file given on the command
    /// line is.
    /// </summary>
    private IntPtr ReceiveCopyData(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
      if (msg == CopyDataMessage)
      {
        CopyDataStruct data = (CopyDataStruct)Marshal.PtrToStructure(lParam, typeof(CopyDataStruct));
        OpenFile(data.name);
        handled = true;
      }
      return IntPtr.Zero;
    }

    private void WriteTrackLog(DateTime input)
    {
      // The stamp is formatted, then encrypted. The signature hashes that encrypted text together
      // with the machine's name (Hostname), so it ties the stored value to this machine.
      string stamp = errorLog.Encrypt(input.ToString(EmbeddedStrings.ReadEmbeddedString(1130)));
      string signature = errorLog.ComputeHash(EmbeddedStrings.ReadEmbeddedString(1169) + stamp + EmbeddedStrings.ReadEmbeddedString(1182) + AppSettings.Hostname);
      string table = EmbeddedStrings.ReadEmbeddedString(1197);
      // The five parts are concatenated in order into one string for the update: a literal, the
      // stamp, a literal, the signature and a literal.
      string[] values = new string[5];
      values[0] = EmbeddedStrings.ReadEmbeddedString(1210);
      values[1] = stamp;
      values[2] = EmbeddedStrings.ReadEmbeddedString(1219);
      values[3] = signature;
      values[4] = EmbeddedStrings.ReadEmbeddedString(1238);
      SqliteHelper.Update(table, string.Concat(values), EmbeddedStrings.ReadEmbeddedString(1241));
    }

    /// <summary>
    /// Gives every playlist entry the width of the widest caption. tb_MouseLeftButtonDown moves
    /// the marker under an entry by the entry's width times its Tag, so all need one width.
    /// </summary>
    private void LoadEntries()
    {
      double width = 0;
      foreach (PlaylistView view in EntryPanel.Children)
      {
        Size size = ActivationChecker.MeasureText(view.DisplayText, view.FontSize, view.FontFamily.Source);
        Thickness margin = view.mainTextBlock.Margin;
        width = Math.Max(width, size.Width + margin.Left + margin.Right);
      }
      foreach (PlaylistView view in EntryPanel.Children)
      {
        view.Width = width;
      }
    }

    /// <summary>
    /// Window_Loaded hides the window while it sets it up; once its content is drawn it is shown.
    /// The ChildWindow comes back if it was open at the last close (the saved flag is restored
    /// set, and Image_MouseLeftButtonDown_1 opens it only from unset), and a file handed over
    /// before the window was ready is played.
    /// </summary>
    private void MainWindow_ContentRendered(object sender, EventArgs e)
    {
      Visibility = Visibility.Visible;
      if (!AppSettings.DisableAnimations)
      {
        animator.ScaleIn(this, this, 400, new Point(0.5, 0.5), 0d, 1d);
      }
      if (cacheEnabled)
      {
        cacheEnabled = false;
        Image_MouseLeftButtonDown_1(null, null);
      }
      if (inputFile != "")
      {
        LoadPageData();
      }
    }

    /// <summary>
    /// Plays a file given on the command line or sent by a second start. InputFile plays it at
    /// once when the window is ready; otherwise MainWindow_ContentRendered does.
    /// </summary>
    public void OpenFile(string path)
    {
      InputFile = path;
    }

    /// <summary>
    /// Plays the handed-over file: its row in the shown playlist, or else a new row that it is
    /// added as, the way the add-files panel adds one. The file is taken once, so it is not added
    /// again later.
    /// </summary>
    private void LoadPageData()
    {
      string path = inputFile;
      inputFile = "";
      try
      {
        // CD tracks are no playlist, so the first playlist takes the file then.
        if (isLocalSource)
        {
          tb_MouseLeftButtonDown(EntryPanel.Children[0], null);
        }
        System.Data.DataRowCollection rows = dataSet.Tables[columnName].Rows;
        int index = -1;
        for (int i = 0; i < rows.Count; i++)
        {
          if (string.Equals(rows[i][EmbeddedStrings.ReadEmbeddedString(2466)].ToString(), path, StringComparison.OrdinalIgnoreCase))
            index = i;
        }
        if (index == -1)
        {
          // The add-files panel's ten-song limit: while NeedsUpdate is false a full list takes
          // no more songs, and the panel's warning is shown.
          if (!errorLog.NeedsUpdate() && Convert.ToInt32(SqliteHelper.QueryScalar(Const.music_mylist_default, Const.music_mylist_music_id + pageItems.PlaylistId, Const.music_mylist_count)) >= 10)
          {
            errorLog.ShowInfo(Const.warnMaxsize);
            return;
          }
          index = rows.Count;
          errorLog.InsertIntoMyList(path, index + 1, pageItems.PlaylistId.ToString());
          System.Collections.ArrayList files = new System.Collections.ArrayList();
          files.Add(path);
          AddFilesSub(files, pageItems, false);
          // Nothing to play when the row could not be added.
          if (rows.Count == index)
            return;
        }
        fallbackIndex = index;
        currentIndex = index;
        tableName = columnName;
        RefreshTrackView();
      }
      catch (Exception exception)
      {
        errorLog.LogException(exception);
      }
    }
  }
}
