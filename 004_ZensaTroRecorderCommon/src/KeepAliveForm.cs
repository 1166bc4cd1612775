/*
 * Keeps a minimized form out of the taskbar and runs it as an IApplication. Start shows it
 * modally, and Stop or Close closes it, each routed onto the form's thread when needed.
 */
using System.Windows.Forms;

namespace ZensaTro.Recorder.Common
{
    public class KeepAliveForm : Form ,IApplication
    {
        public KeepAliveForm()
        {
            WindowState = FormWindowState.Minimized;
            ShowInTaskbar = false;

        }
        public void Start()
        {
            ThreadInvoker(delegate()
            {
                // ShowDialog blocks the calling thread until the form is closed.
                ShowDialog();
            });
        }


        void IApplication.Stop()
        {
            Close();
        }
        public new void Close()
        {
            ThreadInvoker(delegate()
            {
                base.Close();
            });

        }
        /// <summary>
        /// メソッドの際呼び出しが必要な場検査を行い，またそのように行動します．
        /// </summary>
        private void ThreadInvoker(MethodInvoker method)
        {
            if (InvokeRequired)
            {
                // Invoke runs the delegate on the form's owning thread and waits for it to finish.
                Invoke(method);
            }
            else
            {
                method.Invoke();
            }
        }
    }
}
