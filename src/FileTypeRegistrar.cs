/*
 * Registers and unregisters a file-extension association under HKEY_CLASSES_ROOT, then tells the
 * Windows shell to refresh. Register first backs up the extension's current default type into a
 * named value. It then writes a program type key with an icon and two verbs whose commands launch
 * exePath, and finally points the extension at that type. Unregister restores the default type
 * from that backup value. Both methods end by calling SHChangeNotify with the association-changed
 * event, so Explorer picks up the change without a restart.
 */
using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace App
{
    /// <summary>
    /// 右键菜单
    /// </summary>
    class FileTypeRegistrar
    {
        #region 刷新系统资源
        /// <summary>
        /// Win32 shell notification; both methods pass AssociationChanged with IdList and two zero
        /// pointers, because that event takes no item arguments.
        /// </summary>
        [DllImport("shell32.dll")]
        private static extern void SHChangeNotify(FileTypeRegistrar.ShellChangeFlags eventId,
        FileTypeRegistrar.ShellChangeFormat flags, IntPtr item1,
        IntPtr item2);

        /// <summary>
        /// Event bits for SHChangeNotify; only AssociationChanged is used in this class.
        /// </summary>
        [Flags]
        private enum ShellChangeFlags : int
        {
            AssociationChanged = 0x08000000, ItemRenamed = 0x00000001, ItemCreated = 0x00000002,
            ItemDeleted = 0x00000004, DirectoryCreated = 0x00000008, DirectoryRemoved = 0x00000010,
            MediaInserted = 0x00000020, MediaRemoved = 0x00000040, DriveRemoved = 0x00000080,
            DriveAdded = 0x00000100, NetShare = 0x00000200, AttributesChanged = 0x00000800,
            NetUnshare = 0x00000400, UpdateDirectory = 0x00001000, DriveAddedGui = 0x00010000,
            RenameFolder = 0x00020000, FreeSpace = 0x00040000, ExtendedEvent = 0x04000000,
            ServerDisconnect = 0x00004000, UpdateImage = 0x00008000, AllEvents = 0x7FFFFFFF
        }

        /// <summary>
        /// Says how item1 and item2 are read; the Flush values can be OR-ed onto one of the lower
        /// values.
        /// </summary>
        [Flags]
        public enum ShellChangeFormat : int
        {
            IdList = 0x0000, PathAnsi = 0x0001, PrinterAnsi = 0x0002,
            Dword = 0x0003, PathUnicode = 0x0005, PrinterUnicode = 0x0006,
            Flush = 0x1000, FlushNoWait = 0x2000
        }
        #endregion 刷新系统资源

        /// <summary>
        /// 注册文件关联
        /// </summary>
        /// <param name="extension">扩展名 如 .mp3</param>
        /// <param name="exePath">程序路径</param>
        /// <param name="progId">文件类型名</param>
        /// <param name="iconPath">图标</param>
        /// <param name="appName">程序名称</param>
        public void Register(string extension, string exePath, string progId,
        string iconPath, string appName)
        {
            // The writable opens below need rights to the underlying hive, and they throw without
            // them.
            RegistryKey root = Registry.ClassesRoot;
            #region 备份扩展名原有的文件类型
            RegistryKey extKey = root.OpenSubKey(extension, true);
            string oldType;
            // A missing extension key skips the backup. The extension key is never created here,
            // so the last section then writes nothing for it either.
            if (extKey != null)
            {
                oldType = Convert.ToString(extKey.GetValue(""));
                // The current default is saved under the value named by embedded string 12812
                // unless it equals embedded string 1090 followed by the extension; a missing
                // default becomes an empty string through Convert.ToString.
                if (oldType != EmbeddedStrings.ReadEmbeddedString(1090) + extension)
                {
                    extKey.SetValue(EmbeddedStrings.ReadEmbeddedString(12812), oldType);
                }
                extKey.Close();
            }
            #endregion

            #region 设置文件类型名
            // OpenSubKey without the flag is read-only, so each key is created if absent and then
            // reopened with writable true before values are set; every subkey below repeats this
            // pattern.
            if (root.OpenSubKey(progId) == null)
            {
                root.CreateSubKey(progId);
            }
            RegistryKey typeKey = root.OpenSubKey(progId, true);
            // The type key's default value, which is its display name, is simply the progId.
            typeKey.SetValue("", progId, RegistryValueKind.String);

            if (typeKey.OpenSubKey(EmbeddedStrings.ReadEmbeddedString(7300)) == null)
            {
                typeKey.CreateSubKey(EmbeddedStrings.ReadEmbeddedString(7300));
            }
            RegistryKey iconKey = typeKey.OpenSubKey(EmbeddedStrings.ReadEmbeddedString(7300), true);
            // The icon value is iconPath with embedded string 12833 appended.
            iconKey.SetValue("", iconPath + EmbeddedStrings.ReadEmbeddedString(12833), RegistryValueKind.String);
            iconKey.Close();
            #endregion

            #region 设置文件类型下的操作
            if (typeKey.OpenSubKey(EmbeddedStrings.ReadEmbeddedString(12838)) == null)
            {
                typeKey.CreateSubKey(EmbeddedStrings.ReadEmbeddedString(12838));
            }
            RegistryKey shellKey = typeKey.OpenSubKey(EmbeddedStrings.ReadEmbeddedString(12838), true);
            if (shellKey.OpenSubKey(EmbeddedStrings.ReadEmbeddedString(12849)) == null)
            {
                shellKey.CreateSubKey(EmbeddedStrings.ReadEmbeddedString(12849));
            }
            // The nesting is subkey 12838, then verb 12849, then its command subkey 12858.
            RegistryKey verbKey = shellKey.OpenSubKey(EmbeddedStrings.ReadEmbeddedString(12849), true);
            if (verbKey.OpenSubKey(EmbeddedStrings.ReadEmbeddedString(12858)) == null)
            {
                verbKey.CreateSubKey(EmbeddedStrings.ReadEmbeddedString(12858));
            }
            // The command text formats embedded string 3315 with exePath as argument 0 and
            // embedded string 7280 as argument 1.
            RegistryKey commandKey = verbKey.OpenSubKey(EmbeddedStrings.ReadEmbeddedString(12858), true);
            //启动参数
            commandKey.SetValue("", string.Format(EmbeddedStrings.ReadEmbeddedString(3315), exePath, EmbeddedStrings.ReadEmbeddedString(7280)), RegistryValueKind.String);
            commandKey.Close();
            verbKey.Close();

            // A second verb, named by embedded string 3200, gets the same command line plus a
            // visible label.
            if (shellKey.OpenSubKey(EmbeddedStrings.ReadEmbeddedString(3200)) == null)
            {
                shellKey.CreateSubKey(EmbeddedStrings.ReadEmbeddedString(3200));
            }
            RegistryKey playKey = shellKey.OpenSubKey(EmbeddedStrings.ReadEmbeddedString(3200), true);
            // The label comes from passing embedded string 12873 through BitmapFactory.GetText and
            // then inserting appName as argument 0.
            playKey.SetValue("", string.Format(BitmapFactory.GetText(EmbeddedStrings.ReadEmbeddedString(12873)), appName), RegistryValueKind.String);
            if (playKey.OpenSubKey(EmbeddedStrings.ReadEmbeddedString(12858)) == null)
            {
                playKey.CreateSubKey(EmbeddedStrings.ReadEmbeddedString(12858));
            }
            commandKey = playKey.OpenSubKey(EmbeddedStrings.ReadEmbeddedString(12858), true);
            commandKey.SetValue("", string.Format(EmbeddedStrings.ReadEmbeddedString(3315), exePath, EmbeddedStrings.ReadEmbeddedString(7280)), RegistryValueKind.String);
            commandKey.Close();
            playKey.Close();
            // Child keys close before their parents, and root stays open for the final section.
            shellKey.Close();
            typeKey.Close();
            #endregion

            #region 设置扩展名对应的文件类型名
            // The extension key is reopened here because extKey was already closed in the backup
            // section.
            RegistryKey targetKey = root.OpenSubKey(extension, true);
            if (targetKey != null)
            {
                //将扩展名的默认类型设为本程序的文件类型
                targetKey.SetValue("", progId, RegistryValueKind.String);
                // CreateSubKey opens the subkey named by embedded string 12892 if it exists and
                // creates it otherwise; the progId is then listed under it as an empty subkey.
                RegistryKey progIdsKey = targetKey.CreateSubKey(EmbeddedStrings.ReadEmbeddedString(12892));
                progIdsKey.CreateSubKey(progId);
                progIdsKey.Close();
                targetKey.Close();
            }
            #endregion

            root.Close();
            // Root is closed before the notification, so the shell reloads associations and icons
            // after every write is done.
            SHChangeNotify(ShellChangeFlags.AssociationChanged,
            ShellChangeFormat.IdList, System.IntPtr.Zero, System.IntPtr.Zero);
        }


        /// <summary>
        /// 取消文件关联
        /// </summary>
        /// <param name="extension">扩展名 如 .mp3</param>
        public void Unregister(string extension)
        {
            RegistryKey root = Registry.ClassesRoot;
            // The finally block closes root and sends the notification even when an open or write
            // throws.
            try
            {
                RegistryKey extKey = root.OpenSubKey(extension, true);
                if (extKey != null)
                {
                    //查找备份的文件类型
                    string[] valueNames = extKey.GetValueNames();
                    // All value names are scanned, so a backup stored as an empty string still
                    // counts as present.
                    bool hasBackup = false;
                    for (int i = 0; i < valueNames.Length; i++)
                    {
                        if (valueNames[i] == EmbeddedStrings.ReadEmbeddedString(12812))
                        {
                            hasBackup = true;
                        }
                    }
                    if (hasBackup)
                    {
                        //还原扩展名原有的文件类型
                        string oldType = extKey.GetValue(EmbeddedStrings.ReadEmbeddedString(12812)).ToString();
                        extKey.SetValue("", oldType, RegistryValueKind.String);

                        //清空备份
                        extKey.SetValue(EmbeddedStrings.ReadEmbeddedString(12812), "");
                    }
                    extKey.Close();
                }
            }
            finally
            {
                root.Close();
                SHChangeNotify(ShellChangeFlags.AssociationChanged,
                ShellChangeFormat.IdList, System.IntPtr.Zero, System.IntPtr.Zero);
            }
        }
    }
}
