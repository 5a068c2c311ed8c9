/*
 * Finds the VBoxManage executable and the installed VirtualBox version, and caches both in static
 * fields for the life of the process. VBoxInstallInfo probes the default candidates, using
 * registry InstallDir values where they exist. VBoxVersion reads the registry "Version" value.
 * LoadVBoxManageCommandPath is the fallback when detection fails: it first tries the path saved in
 * the settings, then keeps showing a file dialog until the command is valid or the user cancels.
 * It saves a newly chosen path. Registry and file-system errors are swallowed and treated as "not
 * found".
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace lorvalia.Ralsanor.CloneVDIGUI.VBoxHelpers
{
  internal static class VirtualBoxInformation
  {
    public static readonly Version VERSION_4_0 = new Version(4, 0);
    public static readonly Version VERSION_3_0 = new Version(3, 0);
    public static readonly Version VERSION_2_1_4 = new Version(2, 1, 4);

    /// <summary>
    /// Stays null until the first read or a set; the setter can replace it later.
    /// </summary>
    private static VBoxInstallInformation _vBoxInstallInfo = null;
    /// <summary>
    /// Null means either "not read yet" or "no usable version", so the getter searches the registry
    /// again on every read while no version is found.
    /// </summary>
    private static System.Version _vBoxVersion = null;

    public static bool IsVBoxManageCommandOK
    {
      get
      {
        // True only when the command ends in ".exe" and the file exists. Any exception, such as a
        // null command, gives false.
        bool res = true;
        try
        {
          string cmd = VBoxInstallInfo.VBoxManageCommand;
          if (!cmd.EndsWith(".exe", StringComparison.OrdinalIgnoreCase)
            || !File.Exists(cmd))
          {
            res = false;
          }
        }
        catch { res = false; }
        return res;
      }
    }

    public static VBoxInstallInformation VBoxInstallInfo
    {
      get
      {
        if (_vBoxInstallInfo == null)
        {
          string vbInstallDir = null;
          var defaultInfos = VBoxInstallInformation.GetDefaultInstallInfos();
          VBoxInstallInformation defInstInfo = null;
          foreach (var info in defaultInfos)
          {
            // Each candidate starts from its default directory, which the registry InstallDir
            // value overrides when the key exists.
            vbInstallDir = info.InstallPath;
            if (!string.IsNullOrEmpty(info.RegistryNode))
            {
              try
              {
                using (var rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(info.RegistryNode, false))
                {
                  if (rk != null)
                  {
                    // Both the GetValue default and the "as string" fallback are needed: a missing
                    // value and a value that is not a string both fall back to the default
                    // directory.
                    vbInstallDir = (rk.GetValue("InstallDir", info.InstallPath) as string) ?? info.InstallPath;
                  }
                }
              }
              catch { vbInstallDir = info.InstallPath;}
            }
            // The first candidate whose directory exists wins. Later candidates are not examined.
            vbInstallDir = checkVboxDir(vbInstallDir);
            if (!string.IsNullOrEmpty(vbInstallDir))
            {
              defInstInfo = new VBoxInstallInformation(info.VersionInfo, info.RegistryNode, vbInstallDir);
              break;
            }
          }
          // When nothing is found, the first candidate's default directory is used with an
          // "unknown" version, so the getter never returns null. IsVBoxManageCommandOK then shows
          // whether the executable really exists.
          if (defInstInfo == null)
          {
            vbInstallDir = defaultInfos[0].InstallPath;
            defInstInfo = new VBoxInstallInformation("unknown", null, vbInstallDir);
          }
          _vBoxInstallInfo = defInstInfo;
        }
        return _vBoxInstallInfo;
      }
      set
      {
        // Only null and empty commands are rejected; whether the file exists is not checked here.
        if (value == null)
        {
          throw new InvalidOperationException("The VBoxManageCommand must not be set to null or empty.");
        }
        if (string.IsNullOrEmpty(value.VBoxManageCommand))
        {
          throw new InvalidOperationException("The VBoxManageCommand must not be set to null or empty.");
        }
        _vBoxInstallInfo = value;
      }
    }

    public static Version VBoxVersion
    {
      get
      {
        if (_vBoxVersion == null)
        {
          string versionNumber = null;
          var defaultInfos = VBoxInstallInformation.GetDefaultInstallInfos();
          foreach (var info in defaultInfos)
          {
            versionNumber = null;
            if (!String.IsNullOrEmpty(info.RegistryNode))
            {
              try
              {
                using (var rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(info.RegistryNode, false))
                {
                  if (rk != null)
                  {
                    versionNumber = rk.GetValue("Version", null) as string;
                  }
                }
              }
              catch { versionNumber = null; }
            }
            // Stops at the first candidate that has a non-empty Version value, even if other keys
            // hold a different one.
            if (!string.IsNullOrEmpty(versionNumber))
            {
              break;
            }
          }
          if (!string.IsNullOrEmpty(versionNumber))
          {
            try
            {
              // A value such as " 4.0.4 " is trimmed and parsed as 4.0.4. An unparseable string
              // leaves the cache null.
              _vBoxVersion = new Version(versionNumber.Trim());
            }
            catch
            {
              _vBoxVersion = null;
            }
          }
        }
        return _vBoxVersion;
      }
    }

    public static bool CheckMinVersion(Version minVersion)
    {
      var ver = VBoxVersion;
      // An unknown version counts as meeting any minimum. A registry version of 3.2.10 against
      // VERSION_4_0 gives false.
      return ver == null || ver >= minVersion;
    }

    public static void LoadVBoxManageCommandPath(IWin32Window dialogOwner)
    {
      // The result starts as OK so that the dialog loop runs whenever the command is invalid;
      // Cancel ends the loop.
      DialogResult dlgRes = DialogResult.OK;
      string cmdPath = string.Empty;

      // Check if something is configured...
      if (!IsVBoxManageCommandOK
        && !string.IsNullOrEmpty(Properties.Settings.Default.ManualVBoxManageCommandPath))
      {
        // Try to load the path
        try { VBoxInstallInfo = new VBoxInstallInformation(Properties.Settings.Default.ManualVBoxManageCommandPath); }
        catch { Properties.Settings.Default.ManualVBoxManageCommandPath = string.Empty; }
      }
      // If no, get the path from the user...
      while (!IsVBoxManageCommandOK && dlgRes == DialogResult.OK)
      {
        // The saved path is cleared before each prompt, so a path that failed is not kept if the
        // user cancels.
        Properties.Settings.Default.ManualVBoxManageCommandPath = string.Empty;
        OpenFileDialog dlg = new OpenFileDialog();
        dlg.CheckFileExists = true;
        dlg.CheckPathExists = true;
        dlg.FileName = VBoxInstallInformation.VBOXMANAGE_EXENAME;
        dlg.Filter = "VBoxManage Tool (VBoxManage.exe)|VBoxManage.exe";
        dlg.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);
        dlg.Multiselect = false;
        dlg.Title = "Please choose the location of your VBoxManage.exe";
        dlgRes = dlg.ShowDialog(dialogOwner);
        cmdPath = dlg.FileName;
        if (dlgRes == DialogResult.OK)
        {
          // A selected file not named VBoxManage.exe is ignored and the dialog shows again.
          if (!string.IsNullOrEmpty(cmdPath)
            && cmdPath.EndsWith(VBoxInstallInformation.VBOXMANAGE_EXENAME, StringComparison.OrdinalIgnoreCase))
          {
            VBoxInstallInfo = new VBoxInstallInformation(cmdPath);
          }
        }
      }
      // Saves only a path the user chose in this call. When the saved setting already worked,
      // cmdPath stays empty and nothing is written.
      if (dlgRes == DialogResult.OK
        && !string.IsNullOrEmpty(cmdPath)
        && IsVBoxManageCommandOK)
      {
        Properties.Settings.Default.ManualVBoxManageCommandPath = cmdPath;
        Properties.Settings.Default.Save();
      }
    }

    /// <summary>
    /// Returns the path unchanged if that directory exists, and an empty string if it does not or
    /// if the check throws. Null and empty input are returned as they are.
    /// </summary>
    private static string checkVboxDir(string vboxPath)
    {
      if (!string.IsNullOrEmpty(vboxPath))
      {
        try
        {
          if (!Directory.Exists(vboxPath))
          {
            vboxPath = string.Empty;
          }
        }
        catch
        {
          vboxPath = string.Empty;
        }
      }
      return vboxPath;
    }
  }
}
