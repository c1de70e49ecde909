/*
 * Exercises the PLC_SPIDER_API driver against the simulated controller that Startup.NewDriver
 * connects to. It covers log clearing at start-up, run states, integer and float registers, the
 * device address, multi-packet file transfer and missing-file errors. It also covers password
 * prompting after a config change, the system clock, and how Service parses the info register.
 * Tests that change the password restore the factory one in a finally block, so the shared
 * controller stays usable.
 */
using System;
using System.IO;
using System.Text;
using CONFIGURATOR;
using DataLib;
using spiderprotocol;
using Xunit;

public class ControllerTests
{
    [Fact]
    public void StartUp_ClearsLogAndDriverReachesController()
    {
        // A message is logged before the driver starts, so that start-up can be seen to clear
        // CONF_logfile.txt.
        new Service().LogAddMessage("test", "old message");
        PLC_SPIDER_API driver = Startup.NewDriver();

        Assert.DoesNotContain("old message", File.ReadAllText("CONF_logfile.txt"));
        // Writing and reading back register 1001 proves the driver reaches the controller;
        // ErrorMessage reads ok after success.
        Assert.True(driver.SetSpiderIntVar(1001, 7), driver.ErrorMessage);
        Assert.Equal(7, driver.GetSpiderIntVar(1001));
        Assert.Equal("ok", driver.ErrorMessage);
    }

    [Fact]
    public void StartPauseStop_AreConfirmedByGetState()
    {
        PLC_SPIDER_API driver = Startup.NewDriver();

        // Each state change is confirmed through GetState: start gives 1, pause gives 2 and stop
        // gives 0.
        Assert.True(driver.SetStartState());
        Assert.Equal("ok", driver.ErrorMessage);
        Assert.Equal(1, driver.GetState());
        Assert.True(driver.SetPauseState());
        Assert.Equal("ok", driver.ErrorMessage);
        Assert.Equal(2, driver.GetState());
        Assert.True(driver.SetStopState());
        Assert.Equal("ok", driver.ErrorMessage);
        Assert.Equal(0, driver.GetState());
    }

    [Fact]
    public void RegisterValues_ReadBackAsWritten()
    {
        PLC_SPIDER_API driver = Startup.NewDriver();

        // Negative values check that the sign survives in both the integer and the float
        // registers.
        Assert.True(driver.SetSpiderIntVar(1000, -123456));
        Assert.Equal(-123456, driver.GetSpiderIntVar(1000));
        Assert.True(driver.SetSpiderFltVar(2000, -2.75));
        Assert.Equal(-2.75, driver.GetSpiderFltVar(2000));
        // The interface goes into the second byte of the address register.
        Assert.True(driver.SetDeviceAddress(2, 5));
        // Interface 2 and address 5 read back as 2*256+5 = 517.
        Assert.Equal(2 * 256 + 5, driver.GetNewDeviceID());
        Assert.Equal("ok", driver.ErrorMessage);
    }

    [Fact]
    public void FileLongerThanOnePacket_ComesBackWhole()
    {
        // Sixty numbered lines make the text longer than 2*245 bytes, so the transfer cannot fit
        // in one packet and GetConfig must join several packets.
        PLC_SPIDER_API driver = Startup.NewDriver();
        string sent = Path.GetTempFileName(), received = Path.GetTempFileName();
        StringBuilder text = new StringBuilder("[CONFIG]\r\npassword=" + Startup.FactoryHash + "\r\n");
        for (int i = 0; i < 60; i++) text.Append("line" + i + "\r\n");
        File.WriteAllText(sent, text.ToString());

        Assert.True(driver.SetConfig(sent), driver.ErrorMessage);
        Assert.True(driver.GetConfig(received), driver.ErrorMessage);

        // Guards the test itself: if the text shrank, the multi-packet path would go untested.
        Assert.True(text.Length > 2 * 245);
        Assert.Equal(text.ToString(), File.ReadAllText(received));
    }

    [Fact]
    public void MissingFile_IsReportedAndNotSent()
    {
        PLC_SPIDER_API driver = Startup.NewDriver();

        // A folder that does not exist makes both calls fail, each with its own code in
        // ErrorMessage: 1.15 for SetConfig and 1.16 for GetInfo.
        Assert.False(driver.SetConfig(Path.Combine(Path.GetTempPath(), "no such dir", "PLC_Config.ini")));
        Assert.Contains("1.15", driver.ErrorMessage);
        Assert.False(driver.GetInfo(Path.Combine(Path.GetTempPath(), "no such dir", "PLC_Info.dat")));
        Assert.Contains("1.16", driver.ErrorMessage);
    }

    [Fact]
    public void PasswordChangedInConfig_IsAskedForAfterReset()
    {
        PLC_SPIDER_API driver = Startup.NewDriver();
        int asked = 0;
        driver.ChangePasswordMethod = () => { asked++; return Startup.Md5("secret"); };
        string file = Path.GetTempFileName();
        // The config sets the password to the lowercase MD5 hex of secret, the same value the
        // callback returns as bytes.
        File.WriteAllText(file, "[CONFIG]\r\npassword=" + BitConverter.ToString(Startup.Md5("secret")).Replace("-", "").ToLower() + "\r\n");
        try
        {
            Assert.True(driver.SetConfig(file), driver.ErrorMessage);
            // The new password is not asked for straight after SetConfig. After Reset the next
            // call asks once, and later calls reuse the answer.
            Assert.True(driver.GetState() >= 0);
            Assert.Equal(0, asked);

            Assert.True(driver.Reset(), driver.ErrorMessage);
            Assert.True(driver.SetSpiderIntVar(1002, 3), driver.ErrorMessage);
            Assert.Equal(1, asked);
            Assert.Equal(3, driver.GetSpiderIntVar(1002));
            Assert.Equal(1, asked);
        }
        finally
        {
            // Puts the factory password back for the tests that follow.
            Startup.RestoreFactoryPassword(driver);
        }
    }

    [Fact]
    public void UpdateSpiderInfo_ReadsInfoRegister()
    {
        Startup.NewDriver();
        // MainForm.Service is the static service the new main form set up, and its PLCDriver is
        // the driver under test.
        Service service = MainForm.Service;

        // Every key is set in the [SPIDER PLC] section; the asserts map the int_, float_ and
        // timer_ keys onto the INT_, FLT_ and TMR_ fields.
        PutInfo("[SPIDER PLC]\r\npio=true\r\nrtc=false\r\nmodem=true\r\nlan=true\r\nflash=false\r\nint_start=1200\r\n" +
                "int_count=50\r\nfloat_start=2200\r\nfloat_count=60\r\ntimer_start=3200\r\ntimer_count=70\r\n");
        service.UpdateSpiderInfo();
        // A second read finds the file free again.
        service.UpdateSpiderInfo();
        Assert.True(service.pio_enabled && service.modem_enabled && service.lan_enabled);
        Assert.False(service.rtc_enabled || service.flash_enabled);
        Assert.Equal(new[] { 1200, 50, 2200, 60, 3200, 70 },
            new[] { service.INT_start, service.INT_count, service.FLT_start, service.FLT_count, service.TMR_start, service.TMR_count });

        // With no [SPIDER PLC] section the keys are ignored: the ranges read 1000/400, 2000/100
        // and 3000/100, and pio_enabled is true.
        PutInfo("[OTHER]\r\nint_start=1300\r\npio=false\r\n");
        service.UpdateSpiderInfo();
        Assert.Equal(new[] { 1000, 400, 2000, 100, 3000, 100 },
            new[] { service.INT_start, service.INT_count, service.FLT_start, service.FLT_count, service.TMR_start, service.TMR_count });
        Assert.True(service.pio_enabled);

        // A non-numeric int_start leaves INT_start at -1 with no error, while float_count still
        // applies and the absent int_count reads 400.
        PutInfo("[SPIDER PLC]\r\nint_start=abc\r\nfloat_count=12\r\n");
        service.UpdateSpiderInfo();
        Assert.Equal("ok", service.PLCDriver.ErrorMessage);
        Assert.Equal(-1, service.INT_start);
        Assert.Equal(12, service.FLT_count);
        Assert.Equal(400, service.INT_count);
    }

    /// <summary>
    /// Writes the info file with a separate level3_driver, bypassing PLC_SPIDER_API; it logs in
    /// with the factory hash bytes and closes before the service reads.
    /// </summary>
    private static void PutInfo(string text)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, text);
        level3_driver driver = new level3_driver();
        driver.Init(1, Startup.HexBytes(Startup.FactoryHash));
        driver.SetFile(0, 0, 0, file);
        driver.Close();
    }

    [Fact]
    public void SysTime_ReadsBackWhatWasSet()
    {
        PLC_SPIDER_API driver = Startup.NewDriver();
        // SetSysTime and GetSysTime must round-trip the value exactly, down to the second.
        DateTime time = new DateTime(2031, 7, 19, 23, 4, 5);

        Assert.True(driver.SetSysTime(time), driver.ErrorMessage);
        Assert.Equal(time, driver.GetSysTime());
        Assert.Equal("ok", driver.ErrorMessage);
    }
}
