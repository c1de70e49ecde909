using System;
using System.IO;
using System.Windows.Forms;

namespace CompilerLib
{
    public class compiler
    {
        /// <summary>
        /// Static, so it holds only the log of the most recent Build call and is shared by every
        /// caller; a second call clears it before refilling.
        /// </summary>
        public static String logtext;
        /// <summary>
        /// Компилирует выходной файл, журнал компиляции сохраняется в logtext
        /// </summary>
        public static answerCode Build()
        {
            logtext = "";
            System.Diagnostics.Process compile = new System.Diagnostics.Process();
            compile.StartInfo.FileName = Application.StartupPath + "\\compiler\\make.bat";
            compile.StartInfo.WorkingDirectory = Application.StartupPath + "\\compiler";
            compile.StartInfo.UseShellExecute = true;
            compile.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            //compiler output
            compile.Start();
            // The log must be read only after make.bat has exited, because the script writes
            // log.txt while it runs.
            compile.WaitForExit();
            int exitCode = compile.ExitCode;
            compile.Dispose();
            StreamReader log = new StreamReader(Application.StartupPath + "\\compiler\\log.txt");
            while(!log.EndOfStream)
            {
                string line = log.ReadLine();
                line = line.ToLower();
                // Each line is lowercased and rejoined with "\n", so original line endings and
                // letter case are not kept.
                compiler.logtext += line + "\n";
            }
            log.Close();
            // The script's exit code tells whether the build passed; the log contents are not
            // inspected here.
            return exitCode == 0 ? compiler.answerCode.OK : compiler.answerCode.Error;
        }
        /// <summary>
        /// Коды возврата компилятора
        /// OK - успешно
        /// Error - ошибка по какой либо причине
        /// </summary>
        public enum answerCode
        {
            OK = 1,
            Error = 2
        };
    }
}
