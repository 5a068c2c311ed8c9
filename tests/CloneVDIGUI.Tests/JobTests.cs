/*
 * Tests that drive the real main window the way a user would, one test per job. Most tests build
 * disk images with qemu-img, open MainWin through ProgramTest, set its private controls found by
 * field name, and then check labels, lists, the text VBoxManage wrote to the output box, or the
 * format of the image that was written. The first test instead starts the whole program through
 * its entry point on a thread of its own.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace lorvalia.Ralsanor.CloneVDIGUI.Tests
{
  // One test for each job of ../shared/jobs.md, in its order.
  public class JobTests : ProgramTest
  {
    [Fact]
    public void StartOpensTheMainWindow()
    {
      // Written by the timer on the program's thread and read here only after Join, so the title
      // is complete by the time it is checked.
      string title = null;
      var program = new System.Threading.Thread(() =>
      {
        // Created inside the thread, so this Forms timer ticks in the message loop that Main runs
        // there.
        var closer = new Timer { Interval = 50 };
        closer.Tick += (s, e) =>
        {
          // The Visible filter skips a MainWin that exists but is not shown yet.
          MainWin win = Application.OpenForms.OfType<MainWin>().FirstOrDefault(f => f.Visible);
          if (win != null)
          {
            // Stopped first, so a later tick cannot close the window a second time.
            closer.Stop();
            title = win.Text;
            win.Close();
          }
        };
        closer.Start();
        // An empty argument array only fits a Main that has no parameters. Invoke returns once the
        // window is closed.
        typeof(MainWin).Assembly.EntryPoint.Invoke(null, new object[0]);
      }) { IsBackground = true };
      program.Start();
      Assert.True(program.Join(30000), "Program.Main did not return");
      Assert.Equal("CloneVDI GUI", title);
    }

    [Fact]
    public void VBoxManageIsFoundThroughTheRegistry()
    {
      MainWin win = Open();
      // No box was shown, so the InstallDir value that the constructor wrote to the registry was
      // enough to find VBoxManage.
      Assert.Empty(Boxes);
      Assert.EndsWith("Using " + Stub, Get<Label>(win, "lblVersionInfo").Text);
    }

    [Fact]
    public void VersionIsShownAndEnablesItsFeatures()
    {
      MainWin win = Open();
      // 4.3.40 is the version that the base constructor writes to the registry.
      Assert.Contains("VirtualBox Ver. 4.3.40;", Get<Label>(win, "lblVersionInfo").Text);
      Assert.False(Get<Label>(win, "lblVBoxVersionNotFound").Visible);
      Assert.True(Get<GroupBox>(win, "groupVariantFlags").Enabled);
      Assert.True(Get<CheckBox>(win, "chkExisting").Enabled);
      Assert.False(Get<GroupBox>(win, "groupRegisterInVBox").Visible);
    }

    [Fact]
    public void RegisteredDisksAreListed()
    {
      string first = Image("a.vdi", "vdi"), second = Image("b.vmdk", "vmdk");
      // The disks are registered through the stub before the window opens, so the list comes from
      // what VBoxManage reports at startup.
      Run(Stub, "registerimage disk \"" + first + "\" -type normal");
      Run(Stub, "registerimage disk \"" + second + "\" -type immutable");
      MainWin win = Open();
      // The items keep the order in which the disks were registered.
      Assert.Equal(new[] { first, second }, Get<ComboBox>(win, "cboVDIPath").Items.Cast<string>());
    }

    [Fact]
    public void ChoosingTheSourceProposesTheFirstFreeTargetName()
    {
      string source = Image("x.vdi", "vdi");
      // This file takes the first candidate name, x_1, so the proposal moves on to x_2.
      Image("x_1.vdi", "vdi");
      MainWin win = Open();
      ComboBox sourceBox = Get<ComboBox>(win, "cboVDIPath");
      // The queued path is typed into the open dialog's file box, and then its Open button is
      // clicked.
      Answer(source);
      Get<Button>(win, "btnSelectSource").PerformClick();
      Assert.Equal(source, sourceBox.Text);
      Assert.Equal(Path.Combine(Dir, "x_2.vdi"), Get<TextBox>(win, "txtTargetFile").Text);
      Assert.True(Get<Button>(win, "btnCloneVDI").Enabled);

      // "x" is not an existing file, so the box turns Wheat and Clone is disabled.
      sourceBox.Text = "x";
      Assert.Equal(Color.Wheat, sourceBox.BackColor);
      Assert.False(Get<Button>(win, "btnCloneVDI").Enabled);
    }

    [Fact]
    public void TheTargetIsChosenWithTheSaveDialog()
    {
      string target = Path.Combine(Dir, "y.vdi");
      MainWin win = Open();
      Answer(target);
      Get<Button>(win, "btnSelectTarget").PerformClick();
      Assert.Equal(target, Get<TextBox>(win, "txtTargetFile").Text);
    }

    [Fact]
    public void TheImageFormatCanBeChanged()
    {
      MainWin win = Open();
      // Typing the source path has the same effect as the dialog: the target becomes x_1 with the
      // source's extension.
      Get<ComboBox>(win, "cboVDIPath").Text = Image("x.vmdk", "vmdk");
      TextBox target = Get<TextBox>(win, "txtTargetFile");
      Assert.Equal(Path.Combine(Dir, "x_1.vmdk"), target.Text);

      Get<CheckBox>(win, "chkHDFormat").Checked = true;
      // Index 2 selects VHD, as the new extension and the command below show.
      Get<ComboBox>(win, "cboHDFormat").SelectedIndex = 2;
      Assert.Equal(Path.Combine(Dir, "x_1.vhd"), target.Text);
      Assert.Contains("--format VHD", Clone(win));
      // qemu-img reports the VHD format as "vpc".
      Assert.Equal("vpc", FormatOf(target.Text));
    }

    [Fact]
    public void CloneRunsVBoxManageInTheBackground()
    {
      MainWin win = Open();
      Get<ComboBox>(win, "cboVDIPath").Text = Image("x.vdi", "vdi");
      Get<Button>(win, "btnCloneVDI").PerformClick();
      // These are checked right after the click and before any wait, so the panel is already
      // disabled while VBoxManage runs.
      Assert.False(Get<Panel>(win, "pnlSettings").Enabled);
      Assert.True(Get<ProgressBar>(win, "pbCloneProgress").Visible);

      // Wait keeps pumping messages, so the program can read the output and re-enable the panel.
      Wait(() => Get<Panel>(win, "pnlSettings").Enabled);
      string output = Get<TextBox>(win, "txtOutput").Text;
      Assert.Contains("Process exit code 0", output);
      Assert.Contains("Clone medium created", output);
      Assert.Contains("(no errors)", output);
      Assert.Equal("vdi", FormatOf(Path.Combine(Dir, "x_1.vdi")));
    }

    [Fact]
    public void TheCloneIsRegisteredBefore4()
    {
      // This also clears the program's cached version, so Open reads 3.2.12.
      SetVirtualBox("3.2.12", Stubs);
      MainWin win = Open();
      Get<ComboBox>(win, "cboVDIPath").Text = Image("x.vdi", "vdi");
      Get<CheckBox>(win, "chkRegisterCloneInVBox").Checked = true;
      Get<RadioButton>(win, "optTypeImmutable").Checked = true;
      string target = Path.Combine(Dir, "x_1.vdi");
      Assert.Contains("--remember --type immutable", Clone(win));
      // The stub's own list is checked, showing the clone was remembered with the immutable type.
      Assert.Contains("Location:       " + target + "\nType:           immutable", Run(Stub, "list hdds"));
      Assert.Contains(target, Get<ComboBox>(win, "cboVDIPath").Items.Cast<string>());
    }
  }
}
