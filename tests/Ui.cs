using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ShapeMove.Tests
{
    /// <summary>Drives Windows Forms under Mono: message boxes are read and closed, steps run from a timer.</summary>
    static class Ui
    {
        /// <summary>
        /// Runs the action while a timer answers what it opens: every message box is read and closed, and each
        /// step is called on every tick until it returns true, then the next one. Returns the messages shown.
        /// </summary>
        public static List<string> Run(Action action, params Func<bool>[] steps)
        {
            List<string> messages = new List<string>();
            Queue<Func<bool>> queue = new Queue<Func<bool>>(steps);
            Timer current = null;
            EventHandler tick = null;
            tick = (sender, e) =>
            {
                // hand ticking on to a new timer, so that a window a step opens modally keeps ticking
                ((Timer)sender).Stop();
                current = new Timer { Interval = 30 };
                current.Tick += tick;
                current.Start();
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box != null)
                {
                    messages.Add((string)Field(box, "msgbox_text"));
                    box.Close();
                }
                else if (queue.Count > 0 && queue.Peek()())
                    queue.Dequeue();
            };
            current = new Timer { Interval = 30 };
            current.Tick += tick;
            current.Start();
            try
            {
                action();
            }
            finally
            {
                current.Stop();
            }
            return messages;
        }

        /// <summary>A step that waits for an open form of type T and acts on it.</summary>
        public static Func<bool> On<T>(Action<T> act) where T : Form
        {
            return () =>
            {
                T form = Application.OpenForms.OfType<T>().LastOrDefault();
                if (form == null)
                    return false;
                act(form);
                return true;
            };
        }

        /// <summary>A step that answers the open file dialog with these files.</summary>
        public static Func<bool> OpenFiles(params string[] files)
        {
            return () =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "FileDialogForm");
                if (dialog == null)
                    return false;
                object fileDialog = Field(dialog, "owner");
                ((Control)Field(fileDialog, "fileNameComboBox")).Text = string.Join(" ", files.Select(f => "\"" + f + "\""));
                ((Button)Field(fileDialog, "openSaveButton")).PerformClick();
                return true;
            };
        }

        /// <summary>A step that answers the folder dialog with this folder.</summary>
        public static Func<bool> ChooseFolder(string folder)
        {
            return () =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "FolderBrowserDialogForm" || f.Text == "Browse For Folder");
                if (dialog == null)
                    return false;
                object browser = Field(dialog, "owner") ?? dialog;
                Field(browser, "selectedPath", folder);
                ((Button)Field(browser, "okButton")).PerformClick();
                return true;
            };
        }

        public static object Field(object target, string name, object value = null)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field == null)
                    continue;
                if (value != null)
                    field.SetValue(target, value);
                return field.GetValue(target);
            }
            return null;
        }

        /// <summary>Calls a private or protected method.</summary>
        public static object Call(object target, string name, params object[] arguments)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (method != null)
                    return method.Invoke(target, arguments);
            }
            throw new MissingMethodException(target.GetType().Name, name);
        }
    }
}
