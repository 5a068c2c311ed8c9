/*
 * Base class for the window tests. Its constructor gives each test a fresh temporary folder,
 * writes registry values for VirtualBox 4.3.40, clears the saved VBoxManage path and starts a
 * Forms timer that answers dialogs. No message loop runs, so Wait pumps messages with DoEvents,
 * and tests reach the window's private controls by reflection. Dispose closes the forms, clears
 * the setting and deletes the folder. Parallel runs are turned off because the registry, the
 * settings, the environment and the open forms are shared by the whole process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace lorvalia.Ralsanor.CloneVDIGUI.Tests
{
  // Runs the program's window as a user does: VBoxManage is stubs/VBoxManage.exe, found
  // through registry keys that Mono keeps in the test's folder (MONO_REGISTRY_PATH).
  public abstract class ProgramTest : IDisposable
  {
    /// <summary>
    /// Found once, by walking up from the build folder.
    /// </summary>
    protected static readonly string Repo = FindRepo(AppDomain.CurrentDomain.BaseDirectory);
    protected static readonly string Stubs = Path.Combine(Repo, "stubs");
    protected static readonly string Stub = Path.Combine(Stubs, "VBoxManage.exe");
    /// <summary>
    /// New for each test instance, so no two tests share images or a VirtualBox home.
    /// </summary>
    protected readonly string Dir = Path.Combine(Path.GetTempPath(), "clonevdigui-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// The title of each dialog that AnswerBox saw, in the order they appeared.
    /// </summary>
    protected readonly List<string> Boxes = new List<string>();
    private readonly Queue<string> answers = new Queue<string>();
    /// <summary>
    /// Ticks only while messages are pumped, either by Wait or by a modal box's own loop, which is
    /// how a box that blocks a click can still be answered.
    /// </summary>
    private readonly System.Windows.Forms.Timer answerTimer = new System.Windows.Forms.Timer { Interval = 50 };
    /// <summary>
    /// The dialog being handled, kept so it is counted and answered only once.
    /// </summary>
    private Form answered;

    static ProgramTest()
    {
      // Set before any registry access, so the keys live in the build folder and not in the user's
      // registry.
      Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registry"));
    }

    protected ProgramTest()
    {
      Directory.CreateDirectory(Dir);
      // Points VirtualBox's home into the test folder, which Dispose deletes.
      Environment.SetEnvironmentVariable("VBOX_USER_HOME", Path.Combine(Dir, "vbox"));
      // Cleared so that, by default, VBoxManage is found through the registry.
      Setting = string.Empty;
      SetVirtualBox("4.3.40", Stubs);
      answerTimer.Tick += (s, e) => AnswerBox();
      answerTimer.Start();
    }

    private static string FindRepo(string dir)
    {
      // Stops at the first ancestor that holds stubs/VBoxManage.exe. Trimming the slash matters:
      // GetDirectoryName("/a/bin/") gives "/a/bin" again, but "/a/bin" gives "/a".
      return File.Exists(Path.Combine(dir, "stubs", "VBoxManage.exe")) ? dir : FindRepo(Path.GetDirectoryName(dir.TrimEnd('/')));
    }

    // The registry values the program reads; null leaves a value out. The program caches what it read.
    protected static void SetVirtualBox(string version, string installDir)
    {
      using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Oracle\VirtualBox"))
      {
        foreach (var value in new[] { new[] { "Version", version }, new[] { "InstallDir", installDir } })
        {
          // DeleteValue with false does not throw when the value is already absent.
          if (value[1] == null) key.DeleteValue(value[0], false); else key.SetValue(value[0], value[1]);
        }
      }
      Type info = typeof(MainWin).Assembly.GetType("lorvalia.Ralsanor.CloneVDIGUI.VBoxHelpers.VirtualBoxInformation");
      // Both caches are cleared. Without this, a window opened after the call would keep the
      // earlier version or install folder.
      info.GetField("_vBoxInstallInfo", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
      info.GetField("_vBoxVersion", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    protected static string Setting
    {
      get { return (string)Settings["ManualVBoxManageCommandPath"]; }
      // Saved at once, so the value persists like a setting the program stored itself.
      set { Settings["ManualVBoxManageCommandPath"] = value; Settings.Save(); }
    }

    private static System.Configuration.ApplicationSettingsBase Settings
    {
      // Reads the program's Settings.Default through reflection.
      get { return (System.Configuration.ApplicationSettingsBase)typeof(MainWin).Assembly.GetType("lorvalia.Ralsanor.CloneVDIGUI.Properties.Settings").GetProperty("Default").GetValue(null, null); }
    }

    // Answers the next boxes and dialogs in turn: a button's text, or a path typed into a file dialog;
    // a box that is not expected is closed.
    protected void Answer(params string[] replies)
    {
      foreach (string reply in replies) answers.Enqueue(reply);
    }

    private void AnswerBox()
    {
      // While the box last handled is still open, its click has not taken effect yet, so nothing
      // is done.
      if (answered != null && answered.Visible) return;
      // Any visible form other than the main window counts as a box or dialog.
      answered = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is MainWin) && f.Visible);
      if (answered == null) return;
      Boxes.Add(answered.Text);
      if (answers.Count == 0)
      {
        answered.Close();
        return;
      }
      string reply = answers.Dequeue();
      var buttons = answered.Controls.OfType<Button>();
      // A "/" marks the reply as a path, not button text.
      if (reply.Contains("/"))
      {
        // In the file dialog, the editable DropDown combo is where the file name is typed.
        answered.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = reply;
        buttons.First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
      }
      else
      {
        // The reply must equal a button's text exactly, for example "OK" or "Cancel".
        buttons.First(b => b.Text == reply).PerformClick();
      }
    }

    protected MainWin Open()
    {
      var win = new MainWin();
      win.Show();
      // A condition that is already true still runs one pump and one more after it, so the
      // window's startup handlers finish before the test goes on.
      Wait(() => true);
      return win;
    }

    protected static T Get<T>(MainWin win, string name)
    {
      // Reads a private field of the form by its name. The cast fails if T does not match the
      // field's type.
      return (T)typeof(MainWin).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(win);
    }

    // Clicks Clone and waits for the settings panel to come back, as it does when VBoxManage has exited.
    protected string Clone(MainWin win)
    {
      Get<Button>(win, "btnCloneVDI").PerformClick();
      Wait(() => Get<Panel>(win, "pnlSettings").Enabled);
      return Get<TextBox>(win, "txtOutput").Text;
    }

    protected static void Wait(Func<bool> done)
    {
      // Each wait gives up after 30 seconds.
      DateTime end = DateTime.Now.AddSeconds(30);
      do
      {
        // DoEvents runs pending timer ticks, including AnswerBox, as well as the program's own
        // handlers.
        Application.DoEvents();
        Thread.Sleep(20);
      }
      while (!done() && DateTime.Now < end);
      // One final pump before the assert, so a condition that became true on the last pass is
      // still seen.
      Application.DoEvents();
      Assert.True(done(), "timed out");
    }

    protected string Image(string name, string format)
    {
      string path = Path.Combine(Dir, name);
      // Creates a real 1 MB image in the given format, with qemu-img's messages turned off by -q.
      Run("qemu-img", "create -q -f " + format + " \"" + path + "\" 1M");
      return path;
    }

    protected static string Run(string file, string args)
    {
      // Only standard output is captured.
      var start = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true };
      using (Process process = Process.Start(start))
      {
        // Reading to the end before waiting keeps a large output from filling the pipe and
        // blocking the child.
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
      }
    }

    protected static string FormatOf(string path)
    {
      // "file format:" is 12 characters, so Substring(12) leaves the format name, for example
      // "vdi".
      return Run("qemu-img", "info \"" + path + "\"").Split('\n').First(l => l.StartsWith("file format:")).Substring(12).Trim();
    }

    public void Dispose()
    {
      answerTimer.Dispose();
      // Copied with ToList first, because disposing a form removes it from OpenForms.
      foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
      // The setting is saved outside the test folder, so it is reset here for the next test.
      Setting = string.Empty;
      Directory.Delete(Dir, true);
    }
  }
}
