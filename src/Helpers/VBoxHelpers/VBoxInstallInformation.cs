/*
 * Describes one VirtualBox installation: a version label, a registry key path, an install
 * directory and the full path of the VBoxManage executable. The two constructors work in opposite
 * directions: one builds the command path from a directory, the other takes a command path and
 * derives the directory from it. GetDefaultInstallInfos builds a fixed list of candidate
 * installations that the detection code probes in list order.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace lorvalia.Ralsanor.CloneVDIGUI.VBoxHelpers
{
  internal class VBoxInstallInformation
  {
    public const string VBOXMANAGE_EXENAME = "VBoxManage.exe";

    public string RegistryNode { get; private set; }
    public string InstallPath { get; private set; }
    public string VBoxManageCommand { get; private set; }
    public string VersionInfo { get; private set; }

    public VBoxInstallInformation(string verInfo, string registryNode, string installPath)
    {
      VersionInfo = verInfo;
      RegistryNode = registryNode;
      InstallPath = installPath;
      // Path.Combine appends the executable name, so "C:\Program Files\Oracle\VirtualBox" gives
      // "C:\Program Files\Oracle\VirtualBox\VBoxManage.exe".
      VBoxManageCommand = Path.Combine(InstallPath, VBOXMANAGE_EXENAME);
    }

    public VBoxInstallInformation(string vboxCommandPath)
    {
      // Rejects relative paths, and paths that end in a separator, because those have an empty
      // file name (for example "C:\Tools\").
      if (!Path.IsPathRooted(vboxCommandPath)
        || string.IsNullOrEmpty(Path.GetFileName(vboxCommandPath)))
      {
        throw new ArgumentOutOfRangeException(vboxCommandPath, "The vboxCommandPath must be a valid absolute path to the vboxmanage file.");
      }
      VersionInfo = "unknown";
      // A null registry node marks an entry that has no registry key behind it, such as one built
      // from a path the user chose.
      RegistryNode = null;
      InstallPath = Path.GetDirectoryName(vboxCommandPath);
      VBoxManageCommand = vboxCommandPath;
    }

    /// <summary>
    /// Order matters, because the caller takes the first candidate whose directory exists. Oracle
    /// is tried before Sun, and Sun before innotek. Each vendor pair shares one directory and
    /// differs only in the registry key it reads: the plain key or the Wow6432Node key.
    /// </summary>
    public static List<VBoxInstallInformation> GetDefaultInstallInfos()
    {
      List<VBoxInstallInformation> lst = new List<VBoxInstallInformation>();
      string instPath;
      string pf = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);

      instPath = Path.Combine(pf, "Oracle");
      instPath = Path.Combine(instPath, "VirtualBox");
      lst.Add(new VBoxInstallInformation("Oracle VBox 3.2.x x86", @"SOFTWARE\Oracle\VirtualBox", instPath));

      instPath = Path.Combine(pf, "Oracle");
      instPath = Path.Combine(instPath, "VirtualBox");
      lst.Add(new VBoxInstallInformation("Oracle VBox 3.2.x x64", @"SOFTWARE\Wow6432Node\Oracle\VirtualBox", instPath));

      instPath = Path.Combine(pf, "Sun");
      instPath = Path.Combine(instPath, "VirtualBox");
      lst.Add(new VBoxInstallInformation("Sun VBox 3.x x86", @"SOFTWARE\Sun\VirtualBox", instPath));

      instPath = Path.Combine(pf, "Sun");
      instPath = Path.Combine(instPath, "VirtualBox");
      lst.Add(new VBoxInstallInformation("Sun VBox 3.x x64", @"SOFTWARE\Wow6432Node\Sun\VirtualBox", instPath));

      instPath = Path.Combine(pf, "Sun");
      instPath = Path.Combine(instPath, "xVM VirtualBox");
      lst.Add(new VBoxInstallInformation("Sun VBox 2.x x86", @"SOFTWARE\Sun\xVM VirtualBox", instPath));

      instPath = Path.Combine(pf, "Sun");
      instPath = Path.Combine(instPath, "xVM VirtualBox");
      lst.Add(new VBoxInstallInformation("Sun VBox 2.x x64", @"SOFTWARE\Wow6432Node\Sun\xVM VirtualBox", instPath));

      // innotek has only one entry, with no Wow6432Node variant.
      instPath = Path.Combine(pf, "innotek VirtualBox");
      lst.Add(new VBoxInstallInformation("innotek VBox 1.5+", @"SOFTWARE\innotek\VirtualBox", instPath));
      return lst;
    }
  }
}
