/*
 * Covers the project model and its round trips. A project saved to XML is opened in the main
 * window and its list is checked. Other tests rename inside a copied script and upload logic bytes
 * to the controller and read them back. The rest cover setter limits, operator text for deleted
 * objects, equality operators and the log file. GeneratorTests.Project supplies a project with
 * every kind of object.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CONFIGURATOR;
using DataLib;
using spiderprotocol;
using Xunit;

public class ProjectTests
{
    [Fact]
    public void SavedProject_OpensFromMenuWithObjectsAndRules()
    {
        // The thread culture is set to ru-RU so the expected list text is fixed, and the previous
        // culture is restored in finally.
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
        try
        {
            MainForm form;
            Startup.NewMainForm(out form);
            DataBase project = GeneratorTests.Project(true);
            project.Add(new Key("К1", "", 12, 34));
            project.Add(new IRCommand("ИК1", "", "Насос", 5, IrCommandType.Long));
            Script keys = new Script("Правило4", "", LogicType.Disjunction);
            keys.ifArray.Add(GeneratorTests.Op("Ключ/СМС", "Ключ", "равно", "Ключ", "К1"));
            keys.thenArray.Add(GeneratorTests.Op("ИК-команда", "ИК1", "равно", "Значение", "5"));
            project.Add(keys);
            string file = Path.GetTempFileName();

            // Collection2Xml saves the project; OpenProject loads it into form.project and records
            // the file name.
            Assert.True(project.Collection2Xml(file));
            form.OpenProject(file);

            DataBase opened = form.project;
            Assert.Equal(file, opened.CurrFileName);
            // Objects come back in the same order with the same types and names; a field's A, a
            // key's low part, a date operand and the ccpScript text show that nested values
            // survive.
            Assert.Equal(project.Cast<BaseObject>().Select(o => o.GetType().Name + o.Name), opened.Cast<BaseObject>().Select(o => o.GetType().Name + o.Name));
            Device device = (Device)opened.GetObjectByName("Насос");
            Assert.Equal(0.5, ((DeviceField)device.Type.Fields[1]).A);
            Assert.Equal(34, ((Key)opened.GetObjectByName("К1")).RegL);
            Operator dateOperator = (Operator)((Script)opened.GetObjectByName("Правило2")).ifArray[0];
            Assert.Equal("5", ((SpiderDateTime)dateOperator.RightOperand2).Month);
            // The ccpScript is looked up by the name ccpScript.
            Assert.Equal("void logic(void)\r\n{", ((ccpScript)opened.GetObjectByName("ccpScript")).Text);

            // Each object is listed with its kind in brackets, and each script's operators follow
            // indented under если, то or иначе, with [откл] on disabled ones. Assignments have an
            // empty sign, hence the two spaces. The hours value appears unquoted and the date as
            // day.month.
            ListBox list = (ListBox)form.Controls.Find("projectListBox", true)[0];
            Assert.Equal(new[] {
                "Насос (прибор)",
                "Счётчик (переменная целая)",
                "Уровень (переменная вещественная)",
                "Т1 (таймер)",
                "Тревога (СМС)",
                "ccpScript (ccp-скрипт)",
                "Правило1 (скрипт)",
                "    если 'Насос.Давление' больше '10'",
                "    если 'Насос.Темп' меньше 'Переменная.Уровень'",
                "    если 'Переменная.Счётчик' равно 'Таймер.Т1'",
                "    если [откл] 'Переменная.Счётчик' равно '99'",
                "    если 'Дата/Время.Часы' равно 12",
                "    то 'Переменная.Счётчик'  'Насос.Давление'",
                "    то 'СМС.Тревога' послать с параметром 'Переменная.Уровень'",
                "    иначе 'Таймер.Т1'  '30'",
                "    иначе 'Насос.Давление'  '1'",
                "Правило2 (скрипт)",
                "    если 'Дата/Время.Дата' равно '1.5'",
                "    если 'Переменная.Уровень' больше '1,5'",
                "    то 'Переменная.Уровень'  '2'",
                "Правило3 (скрипт)",
                "    то 'Переменная.Счётчик'  '0'",
                "К1 (ключ)",
                "ИК1 (ИК-команда)",
                "Правило4 (скрипт)",
                "    если 'Ключ/СМС.Ключ' равно 'Ключ.К1'",
                "    то 'ИК-команда.ИК1' равно '5'",
            }, list.Items.Cast<string>());
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }

    [Fact]
    public void FindAndChangeName_RenamesInAllListsOnly()
    {
        // Renaming is done through the copy but checked on the original script's operators.
        Script script = (Script)GeneratorTests.Project(true)[6];
        Script copy = new Script(script);

        // Only operands naming Счётчик change; operand kinds such as Переменная and other names
        // such as Т1 and Уровень stay.
        copy.FindAndChangeName("Счётчик", "Итог");

        Operator ifOperator = (Operator)script.ifArray[2];
        Assert.Equal("Итог", ifOperator.LeftOperand2);
        Assert.Equal("Т1", ifOperator.RightOperand2);
        Assert.Equal("Переменная", ifOperator.LeftOperand1);
        Assert.Equal("Итог", ((Operator)script.thenArray[0]).LeftOperand2);
        Assert.Equal("Уровень", ((Operator)script.thenArray[1]).RightOperand2);
        // The copy has lists of its own but shares the operators.
        copy.elseArray.Add(GeneratorTests.Op("Переменная", "Счётчик", "", "Значение", "0"));
        copy.FindAndChangeName("Счётчик", "Итог");
        // The operator added to the copy's else list does not reach the original, which keeps its
        // two else operators, while the copy's third one is renamed.
        Assert.Equal(2, script.elseArray.Count);
        Assert.Equal("Итог", ((Operator)copy.elseArray[2]).LeftOperand2);
    }

    [Fact]
    public void UploadedLogic_ReadsBackUnchanged()
    {
        PLC_SPIDER_API driver = Startup.NewDriver();
        // The cast keeps i*7 modulo 256, so the pattern covers many byte values, e.g. i=40 gives
        // 280, stored as 24; two bytes are then overwritten before the round trip.
        byte[] logic = new byte[600];
        for (int i = 0; i < logic.Length; i++) logic[i] = (byte)(i * 7);
        logic[10] = 0xC0;
        logic[11] = 0xDB;
        string sent = Path.GetTempFileName(), received = Path.GetTempFileName();
        File.WriteAllBytes(sent, logic);

        Assert.True(driver.SetLogic(sent), driver.ErrorMessage);
        Assert.True(driver.GetLogic(received), driver.ErrorMessage);

        Assert.Equal(logic, File.ReadAllBytes(received));
    }

    [Fact]
    public void ModelSetters_TrimAndClampValues()
    {
        // Comment is cut to 200 characters, message to 70 and field name to 20; a negative address
        // or frequency becomes 0; device address starts at 247 and is capped there; the year keeps
        // its last two digits.
        SMS sms = new SMS("s", new string('к', 250), new string('м', 80), "+7");
        DeviceField field = new DeviceField();
        field.Name = new string('п', 25);
        field.Address = -5;
        Device device = new Device();
        DeviceType type = new DeviceType();
        type.Frequency = -5;
        SpiderDateTime date = new SpiderDateTime();
        date.Year = "2024";

        Assert.Equal(200, sms.Comment.Length);
        Assert.Equal(70, sms.Message.Length);
        Assert.Equal(20, field.Name.Length);
        Assert.Equal(0, field.Address);
        Assert.Equal(247, device.Address);
        device.Address = 248;
        Assert.Equal(247, device.Address);
        device.Address = 1;
        Assert.Equal(1, device.Address);
        Assert.Equal(0, type.Frequency);
        Assert.Equal("24", date.Year);
        // SetAll cuts the message to 70 characters as well.
        sms.SetAll(new string('т', 71), "+8");
        Assert.Equal(70, sms.Message.Length);
        // The string Float passed to the constructor selects FieldDataType.Float.
        Assert.Equal(FieldDataType.Float, new DeviceField("Темп", "Float", FieldType.Coil, 0, 1, true, 1, 0).DataType);
    }

    [Fact]
    public void RuleText_ShowsDeletedOperandsAsWritten()
    {
        DataBase project = GeneratorTests.Project(true);
        // With the variable and the first device field removed, operator text still shows the
        // names the operators hold.
        project.Remove(project.GetObjectByName("Счётчик"));
        ((Device)project.GetObjectByName("Насос")).Type.Fields.RemoveAt(0);
        Script script = (Script)project.GetObjectByName("Правило1");

        Assert.Equal("'Насос.Давление' больше '10'", ((Operator)script.ifArray[0]).GetString(project));
        Assert.Equal("'Переменная.Счётчик'  'Насос.Давление'", ((Operator)script.thenArray[0]).GetString(project));
    }

    [Fact]
    public void ModelEquality_ComparesSettingsNotIdentity()
    {
        // project[0] is the device Насос.
        Device device = (Device)GeneratorTests.Project(true)[0];
        Device copy = new Device(device);

        // == and != compare settings, so a copy is equal, while Equals returns false for the
        // distinct object; a changed comment still compares equal, and null is handled on both
        // sides.
        Assert.True(copy == device);
        Assert.False(copy != device);
        Assert.False(copy.Equals(device));
        copy.Comment = "другой";
        Assert.True(copy == device);
        Assert.False(copy == null);
        Assert.True((Device)null == null);

        // Fields compare by name, type, publicity and address only.
        DeviceField field = (DeviceField)copy.Type.Fields[0];
        field.A = 3;
        Assert.True(copy.Type == device.Type);
        // Changing a field address makes both the types and the devices differ, and the original
        // keeps address 3, so the copied type has fields of its own.
        field.Address = 9;
        Assert.True(copy.Type != device.Type);
        Assert.True(copy != device);
        Assert.Equal(3, ((DeviceField)device.Type.Fields[0]).Address);

        // Fields are matched by position.
        copy = new Device(device);
        // Reversing the copy's field order alone makes the types unequal.
        copy.Type.Fields.Reverse();
        Assert.False(copy.Type == device.Type);
    }

    [Fact]
    public void LogAddMessage_AppendsToLog()
    {
        // LogClear leaves a NEW LOG marker with no line break after it, so the marker shares the
        // first line with the first message; each entry ends with src:[...] and msg:[...],
        // separated by two spaces.
        Service service = new Service();
        service.LogClear();

        service.LogAddMessage("Источник", "первое");
        service.LogAddMessage("Источник", "второе");

        string[] lines = File.ReadAllLines("CONF_logfile.txt");
        Assert.Equal(2, lines.Length);
        Assert.Contains("NEW LOG", lines[0]);
        Assert.EndsWith("src:[Источник]  msg:[первое]", lines[0]);
        Assert.EndsWith("src:[Источник]  msg:[второе]", lines[1]);
    }
}
