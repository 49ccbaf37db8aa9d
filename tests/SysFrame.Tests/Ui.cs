using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SysFrame.Tests
{
    /// <summary>
    /// Drives the frame's windows from a test: steps run in order on a WinForms timer, also while a modal dialog
    /// of the code under test is open; a dialog left open after the timeout is closed so no test hangs.
    /// </summary>
    static class Ui
    {
        private static bool started;

        /// <summary>The program's own start (Program.Main), once; its logon window is closed unused.</summary>
        public static void Start()
        {
            if (started)
                return;
            started = true;
            Run(() => typeof(MemoryData).Assembly.EntryPoint.Invoke(null, null),
                () => Close(Find<SysFrame.View.LogonFrm>()));
            Assert.True(PumpUntil(() => SysFrame.Service.PluginService.GetPlugin("TradeSystem") != null), "the plug-in was not loaded");
        }

        /// <summary>
        /// Runs the action; meanwhile each step is tried in turn until it returns true. A step that opens a modal
        /// dialog lets the next steps run inside that dialog's loop. Fails when a step never happens or a dialog
        /// had to be closed at the timeout.
        /// </summary>
        public static void Run(Action action, params Func<bool>[] steps)
        {
            WindowsFormsSynchronizationContext context = new WindowsFormsSynchronizationContext();
            MemoryData.GetInstance().SynchContext = context;
            int step = 0;
            bool posted = false;
            bool forced = false;
            DateTime deadline = DateTime.Now.AddSeconds(20);
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += (sender, e) =>
            {
                if (DateTime.Now > deadline)
                {
                    timer.Stop();
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal || f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        forced = true;
                        form.Close();
                    }
                    return;
                }
                if (posted || step >= steps.Length)
                    return;
                // the step runs from the message loop, not inside this tick, so a dialog it opens lets later ticks run
                int current = step++;
                posted = true;
                context.Post(state =>
                {
                    posted = false;
                    if (!steps[current]() && step == current + 1)
                        step = current;
                }, null);
            };
            timer.Start();
            try
            {
                action();
                PumpUntil(() => (step >= steps.Length && !posted) || DateTime.Now > deadline);
            }
            finally
            {
                timer.Dispose();
            }
            Assert.True(step >= steps.Length, "step " + step + " of " + steps.Length + " never happened");
            Assert.False(forced, "a dialog was left open");
        }

        /// <summary>Logs the user on through the frame's LogonService and the stand-in plug-in.</summary>
        public static void LogOn(string userID, string password)
        {
            Start();
            MemoryData.GetInstance().CurrentPluginName = "TradeSystem";
            SYSCommon.VO.CommonVO.LogonResultInfoVO result = null;
            SYSCommon.VO.CommonVO.LogonInfoVO logonInfoVO = new SYSCommon.VO.CommonVO.LogonInfoVO();
            logonInfoVO.UserID = userID;
            logonInfoVO.Password = password;
            new SysFrame.Service.LogonService().LogonByAsync(logonInfoVO, o => result = (SYSCommon.VO.CommonVO.LogonResultInfoVO)o);
            PumpUntil(() => result != null);
            Assert.True(result.IsLogonSuccess, result.ResultInfo);
            Config.UserID = userID;
            MemoryData.GetInstance().IsLogoned = true;
        }

        public static bool PumpUntil(Func<bool> condition, int milliseconds = 20000)
        {
            DateTime deadline = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > deadline)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        public static T Find<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible);
        }

        public static bool Close(Form form)
        {
            if (form == null)
                return false;
            form.Close();
            return true;
        }

        /// <summary>The open message box whose text contains the given words, if any.</summary>
        public static Form MessageBox(string text)
        {
            return Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm"
                && Get<string>(f, "msgbox_text").Contains(text));
        }

        /// <summary>Presses the button of that text in the open message box holding the given words.</summary>
        public static bool Answer(string text, string button)
        {
            Form box = MessageBox(text);
            if (box == null)
                return false;
            Get<Button[]>(box, "buttons").First(b => b != null && b.Text == button).PerformClick();
            return true;
        }

        public static T Get<T>(object target, string field)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (info != null)
                    return (T)info.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        public static string FullPath(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
        }
    }

    /// <summary>Puts files back as they were when the test is done.</summary>
    sealed class FileGuard : IDisposable
    {
        private readonly Dictionary<string, byte[]> saved = new Dictionary<string, byte[]>();

        public FileGuard(params string[] names)
        {
            foreach (string name in names)
            {
                string path = Ui.FullPath(name);
                saved[path] = File.Exists(path) ? File.ReadAllBytes(path) : null;
            }
        }

        public void Dispose()
        {
            foreach (KeyValuePair<string, byte[]> file in saved)
            {
                if (file.Value == null)
                    File.Delete(file.Key);
                else
                    File.WriteAllBytes(file.Key, file.Value);
            }
        }
    }
}
