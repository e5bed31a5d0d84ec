/*
 * Reflection and timer helpers let tests act on forms as a user would. OnDialog watches
 * Application.OpenForms on a WinForms timer, so it can answer a modal window from inside the
 * ShowDialog loop that blocks the caller, and it must therefore be registered before the call that
 * opens that window. Field and Call reach private members by walking the type hierarchy, and they
 * throw MissingFieldException or MissingMethodException if no type has the name.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace SelvaLia.Tests
{
    /// <summary>测试里像用户一样操作窗体：应答模态窗口、读写私有控件、调用受保护的事件方法。</summary>
    internal static class Ui
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// 下一个模态窗口（含 MessageBox）出现时调用 answer；answer 返回 false 表示不是要等的窗口、继续等。
        /// 用 WinForms 定时器，在 ShowDialog 的消息循环里触发。
        /// </summary>
        public static void OnDialog(Func<Form, bool> answer)
        {
            // Each call gets its own timer, so several watchers can wait at once. A watcher whose
            // window never appears keeps ticking.
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // OpenForms is copied because answer may close forms and change the live
                // collection during the loop.
                foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
                {
                    if (!f.Modal || !f.Visible || !answer(f)) continue;
                    // The timer stops only at the first window that answer accepts; rejected
                    // windows are offered to it again on the next tick.
                    timer.Stop();
                    timer.Dispose();
                    return;
                }
            };
            timer.Start();
        }

        /// <summary>下一个 T 类型的模态窗口出现时先执行 act，再以 result 关闭。</summary>
        public static void OnDialog<T>(Action<T> act, DialogResult result) where T : Form
        {
            OnDialog(f =>
            {
                T t = f as T;
                if (t == null) return false;
                if (act != null) act(t);
                // Setting DialogResult on a modal form closes it once act has returned.
                t.DialogResult = result;
                return true;
            });
        }

        public static T Field<T>(object o, string name)
        {
            // Base types are walked because GetField with NonPublic does not return private fields
            // declared on a base class.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, Any);
                if (fi != null) return (T)fi.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        public static object Call(object o, string method, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo mi = t.GetMethod(method, Any);
                if (mi != null) return mi.Invoke(o, args);
            }
            throw new MissingMethodException(o.GetType().Name, method);
        }

        /// <summary>在控件上按下并抬起鼠标左键（坐标为控件客户区像素）。</summary>
        public static void Click(Control c, int x, int y)
        {
            // The protected handlers are invoked directly, raising MouseDown and then MouseUp with
            // one left click at (x,y) without any real input.
            Call(c, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            Call(c, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }
    }
}
