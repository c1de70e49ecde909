/*
 * Builds a sample project and checks the C source that Generator.MakeCode writes to
 * compiler/project/src/src.c under a given folder, and whether compiler.Build accepts it. The
 * expected text shows how operators become C: device fields become pGetNodeVar and pSetNodeVar
 * with device and field address. Variables become pInts and pFloats by index, timers become
 * pGetTimer and pSetTimer, and date or time checks become pTimeCmp. The Project and Op helpers are
 * also used by ProjectTests.
 */
using System.Collections;
using System.IO;
using System.Windows.Forms;
using CodeGenerator;
using CompilerLib;
using DataLib;
using Xunit;

public class GeneratorTests
{
    /// <summary>
    /// Sets every Operator property; left2 and right2 are typed as object, so an operand can be a
    /// name string or a SpiderDateTime.
    /// </summary>
    internal static Operator Op(string left1, object left2, string sign, string right1, object right2, bool enabled = true)
    {
        Operator oper = new Operator();
        oper.LeftOperand1 = left1;
        oper.LeftOperand2 = left2;
        oper.SignOperation = sign;
        oper.RightOperand1 = right1;
        oper.RightOperand2 = right2;
        oper.Enabled = enabled;
        return oper;
    }

    /// <summary>
    /// A project with every kind of object and two scripts, one of each logic type.
    /// </summary>
    internal static DataBase Project(bool withPrologue)
    {
        DataBase project = new DataBase();
        DeviceType type = new DeviceType();
        type.Name = "НС-1";
        DeviceField pressure = new DeviceField();
        pressure.Name = "Давление";
        pressure.Address = 3;
        DeviceField temperature = new DeviceField();
        temperature.Name = "Темп";
        temperature.Address = 4;
        // Temperature is a float field with A=0.5 and B=-10, which the generated code applies as
        // value*(0.5)+-10.
        temperature.DataType = FieldDataType.Float;
        temperature.A = 0.5;
        temperature.B = -10;
        type.Fields.Add(pressure);
        type.Fields.Add(temperature);
        project.Add(new Device(type, "Насос", 5, 1, "подвал"));
        // The integer variable with index 7 and the float with index 2 become pInts[7] and
        // pFloats[2]; the timer's 4 becomes the pGetTimer and pSetTimer argument.
        project.Add(new Variable("Счётчик", 1007, 7, VariableDataType.Int, ""));
        project.Add(new Variable("Уровень", 2002, 2, VariableDataType.Float, ""));
        project.Add(new DelayTimer("Т1", "", 3004, 4));
        project.Add(new SMS("Тревога", "", "Ав", "+7900"));
        // The ccpScript prologue opens logic(); the generated rules follow it, and the file ends
        // with a lone closing brace.
        if (withPrologue)
        {
            ccpScript prologue = new ccpScript();
            prologue.Text = "void logic(void)\r\n{";
            project.Add(prologue);
        }

        Script first = new Script("Правило1", "", LogicType.Conjunction);
        first.ifArray.Add(Op("Насос", "Давление", "больше", "Значение", "10"));
        first.ifArray.Add(Op("Насос", "Темп", "меньше", "Переменная", "Уровень"));
        first.ifArray.Add(Op("Переменная", "Счётчик", "равно", "Таймер", "Т1"));
        // This operator is disabled and is left out of the generated condition.
        first.ifArray.Add(Op("Переменная", "Счётчик", "равно", "Значение", "99", false));
        // Hours 12 fill the fourth pTimeCmp slot, and every other slot gets 0xFF.
        first.ifArray.Add(Op("Дата/Время", "Часы", "равно", "Значение", "12"));
        first.thenArray.Add(Op("Переменная", "Счётчик", "", "Насос", "Давление"));
        first.thenArray.Add(Op("СМС", "Тревога", "послать с параметром", "Переменная", "Уровень"));
        first.elseArray.Add(Op("Таймер", "Т1", "", "Значение", "30"));
        first.elseArray.Add(Op("Насос", "Давление", "", "Значение", "1"));
        project.Add(first);

        Script second = new Script("Правило2", "", LogicType.Disjunction);
        // Day 1 and month 5 fill the first two pTimeCmp slots.
        SpiderDateTime date = new SpiderDateTime();
        date.Day = "1";
        date.Month = "5";
        second.ifArray.Add(Op("Дата/Время", "Дата", "равно", "Значение", date));
        // The comma decimal 1,5 is written as 1.5 in the C code.
        second.ifArray.Add(Op("Переменная", "Уровень", "больше", "Значение", "1,5"));
        second.thenArray.Add(Op("Переменная", "Уровень", "", "Значение", "2"));
        project.Add(second);

        // A disabled script produces no code at all.
        Script disabled = new Script("Правило3", "", LogicType.Conjunction);
        disabled.Enabled = false;
        disabled.thenArray.Add(Op("Переменная", "Счётчик", "", "Значение", "0"));
        project.Add(disabled);
        return project;
    }

    /// <summary>
    /// Each test gets its own random folder containing the src directory that MakeCode writes into.
    /// </summary>
    private static string NewStartupPath()
    {
        string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(Path.Combine(path, "compiler", "project", "src"));
        return path;
    }

    [Fact]
    public void MakeCode_WritesBothLogicTypes()
    {
        string path = NewStartupPath();

        Assert.True(Generator.MakeCode(Project(true), path));

        // Conjunction joins conditions with && and disjunction with ||. An else block appears only
        // when the else list has operators. An SMS with a variable parameter copies the float into
        // pTmpFlt[1] and passes its address.
        Assert.Equal(
            "void logic(void)\r\n{\r\n" +
            "if((pGetNodeVar(5,3)>10) && (pGetNodeVar(5,4)*(0.5)+-10<pFloats[2]) && (pInts[7]==pGetTimer(4)) && " +
            "(pTimeCmp(0xFF,0xFF,0xFF,12,0xFF,0xFF,0xFF,1) == 0))\r\n{\r\n" +
            "pInts[7]=pGetNodeVar(5,3);\r\n" +
            "pTmpFlt[1] = pFloats[2];\r\npSendSMS(\"+7900\", \"04100432\", NULL, &pTmpFlt[1]);\r\n" +
            "\r\n}\r\nelse\r\n{\r\n" +
            "pSetTimer(4,30);\r\n" +
            "pSetNodeVar(5,3,1);\r\n" +
            "\r\n}\r\n" +
            "if((pTimeCmp(1,5,0xFF,0xFF,0xFF,0xFF,0xFF,1) == 0) || (pFloats[2]>1.5))\r\n{\r\n" +
            "pFloats[2]=2;\r\n" +
            "\r\n}\r\n" +
            "}" + System.Environment.NewLine,
            File.ReadAllText(Path.Combine(path, "compiler", "project", "src", "src.c")));
    }

    [Fact]
    public void MakeCode_FailsOnOperandOfWrongKind()
    {
        // project[6] is Правило1, the seventh object added when the prologue is included.
        DataBase project = Project(true);
        // A timer named where a variable is expected.
        ((Script)project[6]).thenArray.Add(Op("Переменная", "Т1", "", "Значение", "1"));
        string path = NewStartupPath();

        // The misplaced timer makes MakeCode return false.
        Assert.False(Generator.MakeCode(project, path));
        // The file is not left open: the mended rules are written to the same place.
        Assert.True(Generator.MakeCode(Project(true), path));
    }

    [Fact]
    public void MakeCode_ComparesWholeKey()
    {
        DataBase project = Project(true);
        // Key К1 has high part 12 and low part 34.
        project.Add(new Key("К1", "", 12, 34));
        Script keys = new Script("Ключи", "", LogicType.Disjunction);
        keys.ifArray.Add(Op("Ключ/СМС", "Ключ", "равно", "Ключ", "К1"));
        keys.ifArray.Add(Op("Ключ/СМС", "Ключ", "не равно", "Ключ", "К1"));
        keys.ifArray.Add(Op("Ключ/СМС", "Ключ", "больше", "Ключ", "К1"));
        project.Add(keys);
        string path = NewStartupPath();

        Assert.True(Generator.MakeCode(project, path));

        // Keys compare as two-part numbers: equal means both parts match; not equal means the high
        // parts differ or, with equal high parts, the low parts differ; greater follows the same
        // pattern with >.
        Assert.Contains("if(((pKeyH == 12 && pKeyL == 34)) || ((pKeyH != 12 || pKeyH == 12 && pKeyL != 34)) || " +
            "((pKeyH > 12 || pKeyH == 12 && pKeyL > 34)))\r\n",
            File.ReadAllText(Path.Combine(path, "compiler", "project", "src", "src.c")));
    }

    [Fact]
    public void Build_ReportsWhetherGeneratedCodeCompiles()
    {
        // Build uses the compiler files copied beside the test host, so MakeCode writes into
        // Application.StartupPath rather than a temp folder.
        Startup.CopyProgramFiles();

        Assert.True(Generator.MakeCode(Project(true), Application.StartupPath));
        // The answer code and the log text are checked together: build passed with no error.
        Assert.Equal(compiler.answerCode.OK, compiler.Build());
        Assert.Contains("build passed", compiler.logtext);
        Assert.DoesNotContain("error", compiler.logtext);

        // Without the prologue the final "}" closes nothing.
        Assert.True(Generator.MakeCode(Project(false), Application.StartupPath));
        // The same project without the prologue must give answerCode.Error, with both error and
        // build failed in the log.
        Assert.Equal(compiler.answerCode.Error, compiler.Build());
        Assert.Contains("error", compiler.logtext);
        Assert.Contains("build failed", compiler.logtext);
    }
}
