/*
 * Covers the rules the jobs rest on: how VBoxManage is found, which controls each VirtualBox
 * version enables, the three forms of clone command, the checks made before a clone, and failures
 * of VBoxManage. Each test changes the registry values, the saved setting or the program file
 * itself before opening the window. It then checks the controls, the dialog titles, the command
 * lines shown in the output, or the format qemu-img reports. Boxes are answered in the order they
 * are queued.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace lorvalia.Ralsanor.CloneVDIGUI.Tests
{
  // The rules, branches and error paths that the jobs rest on.
  public class RuleTests : ProgramTest
  {
    [Fact]
    public void VBoxManageFallsBackToTheSettingThenTheDialog()
    {
      // With no InstallDir value, the saved setting is the next place searched.
      SetVirtualBox("4.3.40", null);
      Setting = Stub;
      Assert.EndsWith("Using " + Stub, Get<Label>(Open(), "lblVersionInfo").Text);

      SetVirtualBox("4.3.40", null);
      Setting = string.Empty;
      // With no setting either, a file dialog asks for the path, and the chosen path is saved as
      // the setting.
      Answer(Stub);
      Assert.EndsWith("Using " + Stub, Get<Label>(Open(), "lblVersionInfo").Text);
      Assert.Equal(Stub, Setting);

      SetVirtualBox("4.3.40", null);
      Setting = string.Empty;
      // Cancel closes the file dialog, and OK dismisses the not-found box that follows, after
      // which the window is not shown.
      Answer("Cancel", "OK");
      MainWin win = Open();
      Assert.Equal("CloneVDI GUI - VBoxManage.exe not found", Boxes.Last());
      Assert.False(win.Visible);
    }

    /// <summary>
    /// Each row gives the version and then what it enables. For example, "3.2.12" keeps the format
    /// and variant choices, turns off writing into an existing target and shows registration. With
    /// no version at all, the not-found label appears and the controls follow the newest rules.
    /// </summary>
    [Theory]
    [InlineData(null, true, true, true, false)]
    [InlineData("3.2.12", true, true, false, true)]
    [InlineData("2.2.0", true, false, false, true)]
    [InlineData("2.1.0", false, false, false, true)]
    public void FeaturesFollowTheVersion(string version, bool format, bool variants, bool existing, bool register)
    {
      SetVirtualBox(version, Stubs);
      MainWin win = Open();
      Assert.Equal(version == null, Get<Label>(win, "lblVBoxVersionNotFound").Visible);
      Assert.Equal(format, Get<CheckBox>(win, "chkHDFormat").Enabled);
      Assert.Equal(variants, Get<GroupBox>(win, "groupVariantFlags").Enabled);
      Assert.Equal(existing, Get<CheckBox>(win, "chkExisting").Enabled);
      Assert.Equal(register, Get<GroupBox>(win, "groupRegisterInVBox").Visible);
    }

    [Fact]
    public void CloneArgumentsOf4WriteIntoTheExistingTarget()
    {
      MainWin win = Open();
      // The target already exists as a vmdk image, so writing into it must keep that format.
      string source = Image("x.vmdk", "vmdk"), target = Image("y.vmdk", "vmdk");
      Get<ComboBox>(win, "cboVDIPath").Text = source;
      Get<TextBox>(win, "txtTargetFile").Text = target;
      Get<CheckBox>(win, "chkVariantStandard").Checked = true;
      Get<CheckBox>(win, "chkExisting").Checked = true;
      // Ending the match with NewLine shows that nothing follows --existing on the command line.
      Assert.Contains("clonehd \"" + source + "\" \"" + target + "\" --variant Standard --existing" + Environment.NewLine, Clone(win));
      Assert.Equal("vmdk", FormatOf(target));
    }

    [Fact]
    public void CloneArgumentsFrom214To3()
    {
      // At 2.2.0 the options take a single dash, and registration uses -remember.
      SetVirtualBox("2.2.0", Stubs);
      MainWin win = Open();
      string source = Image("x.vdi", "vdi");
      Get<ComboBox>(win, "cboVDIPath").Text = source;
      Get<CheckBox>(win, "chkHDFormat").Checked = true;
      // Index 3 selects RAW, so the proposed target gets the .raw extension.
      Get<ComboBox>(win, "cboHDFormat").SelectedIndex = 3;
      Get<CheckBox>(win, "chkRegisterCloneInVBox").Checked = true;
      string target = Path.Combine(Dir, "x_1.raw");
      Assert.Contains("clonehd \"" + source + "\" \"" + target + "\" -format RAW -remember" + Environment.NewLine, Clone(win));
      Assert.Contains(target, Get<ComboBox>(win, "cboVDIPath").Items.Cast<string>());
    }

    [Fact]
    public void CloneBefore214UsesClonevdiAndRegistersTheImage()
    {
      // Before 2.1.4 the command is clonevdi with no options, and the image is registered
      // afterwards.
      SetVirtualBox("2.1.0", Stubs);
      MainWin win = Open();
      string source = Image("x.vdi", "vdi"), target = Path.Combine(Dir, "x_1.vdi");
      Get<ComboBox>(win, "cboVDIPath").Text = source;
      Get<CheckBox>(win, "chkRegisterCloneInVBox").Checked = true;
      string output = Clone(win);
      Assert.Contains("clonevdi \"" + source + "\" \"" + target + "\"" + Environment.NewLine, output);
      Assert.Contains("Registered cloned disk image", output);
      Assert.Contains(target, Get<ComboBox>(win, "cboVDIPath").Items.Cast<string>());
    }

    [Fact]
    public void CloneChecksRefuseOrConfirm()
    {
      // One image each for the source, a target already registered and a target that already
      // exists on disk.
      string source = Image("x.vdi", "vdi"), registered = Image("r.vdi", "vdi"), existing = Image("e.vdi", "vdi");
      Run(Stub, "registerimage disk \"" + registered + "\" -type normal");
      MainWin win = Open();
      ComboBox sourceBox = Get<ComboBox>(win, "cboVDIPath");
      TextBox target = Get<TextBox>(win, "txtTargetFile");
      Button clone = Get<Button>(win, "btnCloneVDI");
      sourceBox.Text = source;
      // The three OKs dismiss the first three refusals, and Cancel declines the fourth box, so the
      // existing target is not touched.
      Answer("OK", "OK", "OK", "Cancel");
      target.Text = source;
      clone.PerformClick();
      sourceBox.Text = Path.Combine(Dir, "missing.vdi");
      clone.PerformClick();
      sourceBox.Text = source;
      target.Text = registered;
      clone.PerformClick();
      target.Text = existing;
      clone.PerformClick();
      // Substring(15) cuts off "CloneVDI GUI - ", which is 15 characters long, leaving only the
      // message part of each title.
      Assert.Equal(new[] { "invalid source and target file", "invalid source file", "invalid target file", "invalid source file" }, Boxes.Select(b => b.Substring(15)));
      // The empty output shows that VBoxManage never ran for any of the four clicks.
      Assert.Equal(string.Empty, Get<TextBox>(win, "txtOutput").Text);
      Assert.True(File.Exists(existing));

      // OK accepts the box this time, so the existing target is written and stays a vdi image.
      Answer("OK");
      Assert.Contains("Process exit code 0", Clone(win));
      Assert.Equal("vdi", FormatOf(existing));
    }

    [Fact]
    public void VBoxManageErrorsAreShown()
    {
      MainWin win = Open();
      Get<ComboBox>(win, "cboVDIPath").Text = Image("x.vdi", "vdi");
      // The stub rejects the Stream variant, so the clone fails with exit code 1 and creates no
      // file.
      Get<CheckBox>(win, "chkVariantStream").Checked = true;
      string output = Clone(win);
      Assert.Contains("Process exit code 1", output);
      Assert.Contains("VBoxManage: error: the variant Stream", output);
      Assert.False(File.Exists(Path.Combine(Dir, "x_1.vdi")));
    }

    [Fact]
    public void OutputLargerThanAPipeIsReadWhileVBoxManageRuns()
    {
      string manage = Path.Combine(Dir, "VBoxManage.exe");
      // This script stands in for VBoxManage and prints 5000 lines. If nobody reads them while it
      // runs, cat blocks on the full pipe until timeout stops it after 10 seconds, and the counts
      // come out short.
      File.WriteAllText(manage, "#!/bin/sh\nseq 5000 | sed 's|^|Location: /disk|' | timeout 10 cat\n");
      Run("chmod", "+x \"" + manage + "\"");
      // The install folder points at the script, so the program runs it as VBoxManage.
      SetVirtualBox("4.3.40", Dir);
      MainWin win = Open();
      // Each of the 5000 Location lines becomes one listed disk.
      Assert.Equal(5000, Get<ComboBox>(win, "cboVDIPath").Items.Count);
      Get<ComboBox>(win, "cboVDIPath").Text = Image("x.vdi", "vdi");
      Assert.Contains("Location: /disk5000", Clone(win));
    }

    [Fact]
    public void VBoxManageThatCannotStartShowsErrorBoxes()
    {
      // This file cannot be started, so every run of VBoxManage fails to start.
      File.WriteAllText(Path.Combine(Dir, "VBoxManage.exe"), "not a program");
      SetVirtualBox("4.3.40", Dir);
      // Two error boxes are expected: one at startup and one when Clone is clicked.
      Answer("OK", "OK");
      MainWin win = Open();
      Get<ComboBox>(win, "cboVDIPath").Text = Image("x.vdi", "vdi");
      Get<Button>(win, "btnCloneVDI").PerformClick();
      // The second box appears only after the clone attempt, so the test waits for it.
      Wait(() => Boxes.Count == 2);
      Assert.All(Boxes, b => Assert.Equal("CloneVDI GUI - VBoxManage.exe error", b));
      Assert.True(Get<Panel>(win, "pnlSettings").Enabled);
    }
  }
}
