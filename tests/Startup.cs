using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using CONFIGURATOR;
using spiderprotocol;
using Xunit;

// The simulated controller behind the port is one per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Startup
{
    public const string FactoryHash = "21116c86a1014b6bfdd29734201ca434";

    /// <summary>
    /// Starts the main window as Program.Main does and returns its driver.
    /// </summary>
    public static PLC_SPIDER_API NewMainForm(out MainForm form)
    {
        form = new MainForm();
        return MainForm.Service.PLCDriver;
    }

    public static PLC_SPIDER_API NewDriver()
    {
        MainForm form;
        return NewMainForm(out form);
    }

    /// <summary>
    /// Under the test host Application.StartupPath is the host's folder, not this one: the files
    /// the build copies beside the program are copied there too.
    /// </summary>
    public static void CopyProgramFiles()
    {
        string from = AppDomain.CurrentDomain.BaseDirectory;
        if (Path.GetFullPath(from).TrimEnd('/') == Application.StartupPath.TrimEnd('/'))
            return;
        File.Copy(Path.Combine(from, "PLC_ConfigDefault.xml"), Path.Combine(Application.StartupPath, "PLC_ConfigDefault.xml"), true);
        foreach (string file in Directory.GetFiles(Path.Combine(from, "compiler"), "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(Application.StartupPath, file.Substring(from.Length).TrimStart('/'));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(file, to, true);
        }
    }

    public static byte[] Md5(string password)
    {
        return MD5.Create().ComputeHash(Encoding.Default.GetBytes(password));
    }

    public static byte[] HexBytes(string hex)
    {
        byte[] bytes = new byte[hex.Length / 2];
        for (int i = 0; i < bytes.Length; i++) bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
        return bytes;
    }

    /// <summary>
    /// Sends a config holding the factory password and resets, so later tests find the controller
    /// as it came; the driver is given that password when the controller asks for it.
    /// </summary>
    public static void RestoreFactoryPassword(PLC_SPIDER_API driver)
    {
        driver.ChangePasswordMethod = () => HexBytes(FactoryHash);
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "[CONFIG]\r\npassword=" + FactoryHash + "\r\n");
        Assert.True(driver.SetConfig(file), driver.ErrorMessage);
        Assert.True(driver.Reset(), driver.ErrorMessage);
        Assert.NotEqual(-1, driver.GetState());
    }

    /// <summary>
    /// Runs action, answering each message box it shows as the user would, and returns their texts.
    /// </summary>
    public static List<string> Answering(DialogResult answer, Action action)
    {
        List<string> shown = new List<string>();
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        timer.Interval = 50;
        timer.Tick += delegate
        {
            foreach (Form box in Application.OpenForms)
                if (box.GetType().Name == "MessageBoxForm" && box.DialogResult == DialogResult.None)
                {
                    shown.Add(Field<string>(box, "msgbox_text"));
                    box.DialogResult = answer;
                    return;
                }
        };
        timer.Start();
        try
        {
            action();
        }
        finally
        {
            timer.Dispose();
        }
        return shown;
    }

    public static object Call(object target, string method, params object[] args)
    {
        return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
    }

    public static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }
}
