using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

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
            // A message box takes priority over the steps, so every box is closed before the next
            // step runs.
            List<string> messages = new List<string>();
            List<Func<bool>> pending = steps.ToList();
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
                else if (pending.Count > 0)
                {
                    Func<bool> step = pending[0];
                    pending.RemoveAt(0);
                    if (!step())
                        pending.Insert(0, step);
                }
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
                // current is replaced on every tick, so this stops the latest timer, even when the
                // action throws.
                current.Stop();
            }
            return messages;
        }

        /// <summary>Constructs a window behind its licence check, which refuses: exactly its message is shown and answered.</summary>
        public static T BehindLicenceCheck<T>(Func<T> construct)
        {
            T form = default(T);
            // Exactly one message, the refusal text as shown, is expected. The form is returned
            // even though the check refused.
            Assert.Equal(new[] { "There are insuffient licenses to run!" }, Run(() => form = construct()));
            return form;
        }

        /// <summary>A step that waits for an open form of type T and acts on it.</summary>
        public static Func<bool> On<T>(Action<T> act) where T : Form
        {
            return () =>
            {
                // The most recently opened form of that type is used.
                T form = Application.OpenForms.OfType<T>().LastOrDefault();
                if (form == null)
                    return false;
                act(form);
                return true;
            };
        }

        /// <summary>A step that waits for a common dialog of type T to be shown and acts on it.</summary>
        public static Func<bool> Answer<T>(Action<T> act) where T : CommonDialog
        {
            return () =>
            {
                // A common dialog is found through the form whose owner field holds it. The last
                // such form is the one most recently shown.
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => Field(f, "owner") is T);
                if (form == null)
                    return false;
                act((T)Field(form, "owner"));
                return true;
            };
        }

        /// <summary>A step that answers an open file dialog with these files.</summary>
        public static Func<bool> OpenFiles(params string[] files)
        {
            return Answer<FileDialog>(dialog =>
            {
                ((Control)Field(dialog, "fileNameComboBox")).Text = string.Join(" ", files.Select(f => "\"" + f + "\""));
                ((Button)Field(dialog, "openSaveButton")).PerformClick();
            });
        }

        /// <summary>A step that answers a folder dialog with this folder.</summary>
        public static Func<bool> ChooseFolder(string folder)
        {
            return Answer<FolderBrowserDialog>(dialog =>
            {
                Field(dialog, "selectedPath", folder);
                ((Button)Field(dialog, "okButton")).PerformClick();
            });
        }

        /// <summary>Types text that is none of its items into a closed window's combo box: under Mono it keeps it in Control.text, no item selected.</summary>
        public static void Type(ComboBox combo, string text)
        {
            // The index is cleared before the text is set, so no selected item replaces the typed
            // text.
            Field(combo, "selected_index", -1);
            Field(combo, "text", text);
        }

        /// <summary>Runs a form's click handler, as its button or menu item does.</summary>
        public static List<string> Click(object form, string handler, params Func<bool>[] steps)
        {
            return Run(() => Call(form, handler, null, EventArgs.Empty), steps);
        }

        /// <summary>
        /// Reads a field and, when value is not null, sets it first. A null value cannot be
        /// written, and a missing field also reads as null.
        /// </summary>
        public static object Field(object target, string name, object value = null)
        {
            // Base types are searched one by one, because GetField does not return private fields
            // declared on a base class.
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
                // DeclaredOnly looks at one type at a time, so a private handler on a base class
                // is still found. Exceptions from the handler arrive wrapped in
                // TargetInvocationException.
                MethodInfo method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (method != null)
                    return method.Invoke(target, arguments);
            }
            throw new MissingMethodException(target.GetType().Name, name);
        }
    }
}
