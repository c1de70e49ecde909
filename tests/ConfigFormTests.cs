/*
 * Drives the controller configuration dialog through reflection, as a user would. Each test starts
 * a fresh driver and copies the program files beside the test host. It then opens the dialog by
 * calling its load handler and invokes its button handlers by name: button1_Click fills the boxes
 * with defaults and button2_Click saves. The tests check what lands in PLC_Config.ini, what the
 * driver reads back from the controller, and what a reopened dialog shows. Message boxes are
 * answered through Startup.Answering, and address boxes are checked by raising their protected
 * OnLeave.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CONFIGURATOR;
using spiderprotocol;
using Xunit;

public class ConfigFormTests
{
    /// <summary>
    /// Creates the dialog and runs its load handler directly, because the form is never shown; the
    /// form itself is passed as sender, so the boxes hold whatever the load put there before a test
    /// touches them.
    /// </summary>
    private static controllerConfigForm OpenDialog()
    {
        controllerConfigForm form = new controllerConfigForm();
        Startup.Call(form, "ControllerInfoForm_Load", form, EventArgs.Empty);
        return form;
    }

    /// <summary>
    /// Reads a box through its field typed only as Control, so text boxes and other box kinds can
    /// be read the same way.
    /// </summary>
    private static string Text(controllerConfigForm form, string box)
    {
        return Startup.Field<Control>(form, box).Text;
    }

    [Fact]
    public void Defaults_FillTheBoxes()
    {
        // A fresh driver and copied program files come first, so every test starts from the same
        // controller and folder state.
        Startup.NewDriver();
        Startup.CopyProgramFiles();
        controllerConfigForm form = OpenDialog();

        // button1_Click is the handler that refills the boxes; the asserts below fix the values it
        // is expected to show, across numeric, combo and text boxes.
        Startup.Call(form, "button1_Click", form, EventArgs.Empty);

        Assert.Equal(500, Startup.Field<NumericUpDown>(form, "TimeoutBox").Value);
        Assert.Equal(5, Startup.Field<NumericUpDown>(form, "ErrTimeoutBox").Value);
        Assert.Equal("9600", Startup.Field<ComboBox>(form, "speedBoxPort2").SelectedItem);
        Assert.Equal("8", Startup.Field<ComboBox>(form, "DataPort1Box").SelectedItem);
        Assert.Equal("192.168.0.100", Text(form, "IpBox"));
        Assert.Equal("LAN", Startup.Field<ComboBox>(form, "MBTcpIFaceBox").SelectedItem);
    }

    [Fact]
    public void Saved_SettingsAreHeldByControllerAndShownAgain()
    {
        // Defaults are loaded before three boxes are changed, so every other box holds a valid
        // choice when the dialog saves; SpeedPort1Box index 7 is the entry the reopened dialog
        // must show as 115200.
        PLC_SPIDER_API driver = Startup.NewDriver();
        Startup.CopyProgramFiles();
        controllerConfigForm form = OpenDialog();
        Startup.Call(form, "button1_Click", form, EventArgs.Empty);
        Startup.Field<Control>(form, "IpBox").Text = "10.0.0.7";
        Startup.Field<NumericUpDown>(form, "TimeoutBox").Value = 700;
        Startup.Field<ComboBox>(form, "SpeedPort1Box").SelectedIndex = 7;

        Startup.Call(form, "button2_Click", form, EventArgs.Empty);

        // The saved file must keep the factory password hash on a line ending in a bare \n rather
        // than \r\n, along with the changed timeout.
        string config = File.ReadAllText(Path.Combine(Application.StartupPath, "PLC_Config.ini"));
        Assert.Contains("password=" + Startup.FactoryHash + "\n", config);
        Assert.Contains("timeout=700", config);
        // GetConfig and GetEthernetConfig copy the controller's files into a temp file; matching
        // the local files shows that button2_Click sent both to the controller exactly as written.
        string held = Path.GetTempFileName();
        Assert.True(driver.GetConfig(held), driver.ErrorMessage);
        Assert.Equal(config, File.ReadAllText(held));
        Assert.True(driver.GetEthernetConfig(held), driver.ErrorMessage);
        Assert.Equal(File.ReadAllText(Path.Combine(Application.StartupPath, "PLC_EthConfig.ini")), File.ReadAllText(held));

        // A second dialog loads what was saved, so the changed IP, timeout and speed come back,
        // while the untouched MBTcpIFaceBox still shows LAN.
        controllerConfigForm again = OpenDialog();
        Assert.Equal("10.0.0.7", Text(again, "IpBox"));
        Assert.Equal(700, Startup.Field<NumericUpDown>(again, "TimeoutBox").Value);
        Assert.Equal("115200", Startup.Field<ComboBox>(again, "SpeedPort1Box").SelectedItem);
        Assert.Equal("LAN", Startup.Field<ComboBox>(again, "MBTcpIFaceBox").SelectedItem);
    }

    [Fact]
    public void NewPassword_IsSavedAsMd5AndAskedFor()
    {
        // ChangePasswordMethod is the callback the driver uses when the controller asks for a
        // password; counting its calls shows when the new password takes effect.
        PLC_SPIDER_API driver = Startup.NewDriver();
        Startup.CopyProgramFiles();
        int asked = 0;
        driver.ChangePasswordMethod = () => { asked++; return Startup.Md5("spider1"); };
        try
        {
            controllerConfigForm form = OpenDialog();
            Startup.Call(form, "button1_Click", form, EventArgs.Empty);
            // The first change clears the box, as when the user enters it.
            Startup.Field<Control>(form, "PasswordBox").Text = "x";
            // Password2Box must repeat PasswordBox for the save to take the new password.
            Startup.Field<Control>(form, "PasswordBox").Text = "spider1";
            Startup.Field<Control>(form, "Password2Box").Text = "spider1";

            Startup.Call(form, "button2_Click", form, EventArgs.Empty);

            // The expected entry is the lowercase hex of the MD5 bytes with the dashes
            // BitConverter puts between bytes removed, e.g. bytes 0x2A,0xF0 become 2af0.
            string hex = BitConverter.ToString(Startup.Md5("spider1")).Replace("-", "").ToLower();
            Assert.Contains("password=" + hex + "\n", File.ReadAllText(Path.Combine(Application.StartupPath, "PLC_Config.ini")));
            // Saving alone does not trigger the callback; the next GetState does, exactly once,
            // and succeeds with the MD5 of the new password.
            Assert.Equal(0, asked);
            Assert.True(driver.GetState() >= 0, driver.ErrorMessage);
            Assert.Equal(1, asked);
        }
        finally
        {
            // The factory password is restored even if an assert fails, because the simulated
            // controller is shared with later tests.
            Startup.RestoreFactoryPassword(driver);
        }
    }

    [Fact]
    public void UnreadConfig_IsSavedWithoutPassword()
    {
        // An exclusive FileShare.None handle on PLC_Config.ini makes the dialog's read fail;
        // exactly one message box appears, and it is answered Yes.
        PLC_SPIDER_API driver = Startup.NewDriver();
        Startup.CopyProgramFiles();
        string config = Path.Combine(Application.StartupPath, "PLC_Config.ini");
        try
        {
            controllerConfigForm form = null;
            // The file is held open, so the read fails; the user opens the editor anyway.
            using (File.Open(config, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
                Assert.Single(Startup.Answering(DialogResult.Yes, () => form = OpenDialog()));
            // With nothing read, button1_Click fills in the defaults and button2_Click saves them.
            Startup.Call(form, "button1_Click", form, EventArgs.Empty);

            Startup.Call(form, "button2_Click", form, EventArgs.Empty);

            // Because the config was never read, the saved file has no password entry at all.
            Assert.DoesNotContain("password=", File.ReadAllText(config));
        }
        finally
        {
            Startup.RestoreFactoryPassword(driver);
        }
    }

    [Fact]
    public void UnsetCom2Setting_IsReportedAndNotSaved()
    {
        PLC_SPIDER_API driver = Startup.NewDriver();
        Startup.CopyProgramFiles();
        string held = Path.GetTempFileName();
        // The config has a [COM1] section but no [COM2], so the dialog opens with the COM2 boxes
        // unset.
        File.WriteAllText(held, "[CONFIG]\r\npassword=" + Startup.FactoryHash + "\r\n[COM1]\r\nbaud=9600\r\nbit=8\r\nstop=1\r\nparity=0\r\nflowcontrol=0\r\n");
        Assert.True(driver.SetConfig(held), driver.ErrorMessage);
        controllerConfigForm form = OpenDialog();

        // Saving raises a single message box naming the unset COM2 setting, answered OK.
        List<string> shown = Startup.Answering(DialogResult.OK, () => Startup.Call(form, "button2_Click", form, EventArgs.Empty));

        Assert.Equal(new[] { "Невыбрана одна из настроек порта СОМ2" }, shown);
        // DialogResult stays None, so the refused save leaves the dialog open.
        Assert.Equal(DialogResult.None, form.DialogResult);
    }

    [Fact]
    public void LeavingAnAddressBox_TidiesIt()
    {
        Startup.NewDriver();
        // The dialog is created without its load handler; only each address box's leave handling
        // is exercised.
        controllerConfigForm form = new controllerConfigForm();

        foreach (string box in new[] { "IpBox", "MaskBox", "GateWayBox", "Dns1Box", "Dns2Box" })
        {
            Control control = Startup.Field<Control>(form, box);
            control.Text = "10.0.300.x";
            typeof(Control).GetMethod("OnLeave", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(control, new object[] { EventArgs.Empty });
            Assert.Equal("10.0.255.255", control.Text);
        }
    }
}
