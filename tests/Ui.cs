/*
 * Reflection helpers for the tests: they read private fields, call private methods by name, send
 * key presses, and run the message loop for a while.
 */
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

/// <summary>Reaches the program's private members, and runs its message loop a while.</summary>
static class Ui
{
    /// <summary>
    /// Covers public and private members, both static and instance.
    /// </summary>
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    public static T Get<T>(object target, string field) =>
        (T)target.GetType().GetField(field, All).GetValue(target);

    public static object Call(object target, string method, params object[] arguments) =>
        target.GetType().GetMethod(method, All, null, System.Array.ConvertAll(arguments, a => a.GetType()), null).Invoke(target, arguments);

    public static void Click(object form, string handler) => Call(form, handler, form, System.EventArgs.Empty);

    public static void Type(CyveDex.Controls.Display display, string keys)
    {
        foreach (char key in keys)
        {
            // Sends each character as a KeyPress only; no KeyDown or KeyUp is raised.
            Call(display, "OnKeyPress", new KeyPressEventArgs(key));
        }
    }

    /// <summary>
    /// Keeps handling pending messages, including timer ticks, about every 10 ms until at least the
    /// given time has passed.
    /// </summary>
    public static void Pump(int milliseconds)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (watch.ElapsedMilliseconds < milliseconds)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }
}
