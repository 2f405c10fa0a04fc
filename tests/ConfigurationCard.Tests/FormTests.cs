/*
 * Drives frmODSPset through its own controls in process, with the program's SerialPort class
 * answering as a reader on COM3 and leaving COM1 and COM2 silent. xUnit builds a new instance per
 * test, so each test gets a fresh shown window, which Dispose closes if the test has not. Reader
 * settings live in the static SerialPort.ReaderSettings, so connecting tests set them first. Waits
 * pump the message loop so the form keeps handling events.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConfigurationCard.Tests
{
    public class FormTests : IDisposable
    {
        private readonly frmODSPset form = Open();

        public void Dispose()
        {
            if (!form.IsDisposed)
            {
                form.Close();
            }
        }

        private static frmODSPset Open()
        {
            var window = new frmODSPset();
            // Show raises Load, and DoEvents processes the messages it queued before any control
            // is read.
            window.Show();
            Application.DoEvents();
            return window;
        }

        private static T Find<T>(Form window, string name) where T : Control
        {
            // Searches nested containers too; a name that matches nothing throws
            // IndexOutOfRangeException at [0].
            return (T)window.Controls.Find(name, true)[0];
        }

        private static void WaitFor(Func<bool> done)
        {
            // Gives the condition 15 s, then asserts it once more.
            DateTime until = DateTime.Now.AddSeconds(15);
            while (!done() && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done());
        }

        private static void ChoosePort(Form window, string port)
        {
            var cmbComPort = Find<ComboBox>(window, "cmbComPort");
            // Setting SelectedIndex raises the change event as a user's pick would; an unlisted
            // port gives -1.
            cmbComPort.SelectedIndex = cmbComPort.Items.IndexOf(port);
        }

        private static void Connect(Form window, string port)
        {
            ChoosePort(window, port);
            Find<Button>(window, "btnConnect").PerformClick();
        }

        private static void ConnectAndReadSettings(Form window)
        {
            // The connect request's retry loop wakes 1.5 s after sending and sends again when the
            // last request is unanswered, taking that request's answer: a person waits that long.
            DateTime retried = DateTime.Now.AddSeconds(2);
            Connect(window, "COM3");
            // An enabled OSDP checkbox is taken as the sign that the reader's settings have been
            // shown.
            WaitFor(() => Find<CheckBox>(window, "ckbIsOSDP").Enabled && DateTime.Now > retried);
        }

        private string Status
        {
            get { return Find<Label>(form, "lblStatus").Text; }
        }

        [Fact]
        public void WindowStartsNotConnected()
        {
            Assert.Equal("OSDP Reader Configuration", form.Text);
            Assert.Equal("--Select port--", Find<ComboBox>(form, "cmbComPort").Items[0]);
            Assert.Equal("Not Connected", Status);
            Assert.False(Find<Button>(form, "btnConnect").Enabled);
        }

        [Fact]
        public void ChoosingAPortOpensIt()
        {
            ChoosePort(form, "COM2");
            ChoosePort(form, "COM1");
            Assert.Equal("COM1 OPENED", Status);
            // Opening COM2 would throw UnauthorizedAccessException while it was still held, so
            // this proves picking COM1 released it.
            using (var released = new SerialPort("COM2", 9600, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One))
            {
                released.Open();
            }

            ChoosePort(form, "COM3");
            Assert.Equal("COM3 OPENED", Status);
            Assert.True(Find<Button>(form, "btnConnect").Enabled);

            Find<ComboBox>(form, "cmbComPort").SelectedIndex = 0;
            Assert.Equal("Not Connected", Status);
        }

        [Fact]
        public void ConnectingShowsTheReaderSettings()
        {
            // Bytes are OSDP flag, address, 0x01, host flag: here OSDP on, address 12, host
            // control off, as the asserts below expect.
            SerialPort.ReaderSettings = new byte[] { 0x01, 12, 0x01, 0x00 };
            ConnectAndReadSettings(form);

            Assert.Equal("Connected", Status);
            Assert.True(Find<CheckBox>(form, "ckbIsOSDP").Checked);
            Assert.Equal(12, Find<NumericUpDown>(form, "numOSDPAddress").Value);
            Assert.False(Find<CheckBox>(form, "ckbIsHost").Checked);
        }

        [Fact]
        public void SavingStoresTheSettingsInTheReader()
        {
            SerialPort.ReaderSettings = new byte[] { 0x00, 0x00, 0x01, 0x01 };
            ConnectAndReadSettings(form);
            Find<CheckBox>(form, "ckbIsOSDP").Checked = true;
            Find<NumericUpDown>(form, "numOSDPAddress").Value = 7;
            Find<CheckBox>(form, "ckbIsHost").Checked = false;
            Find<Button>(form, "btnSet").PerformClick();
            WaitFor(() => Status == "Saved Successfully");
            form.Close();

            // A second window reconnects and must show what btnSet stored, since ReaderSettings is
            // static and outlives the first window.
            using (var again = Open())
            {
                ConnectAndReadSettings(again);
                Assert.True(Find<CheckBox>(again, "ckbIsOSDP").Checked);
                Assert.Equal(7, Find<NumericUpDown>(again, "numOSDPAddress").Value);
                Assert.False(Find<CheckBox>(again, "ckbIsHost").Checked);
                Assert.True(Find<Button>(again, "btnSetInstallmode").Enabled);
                Assert.True(Find<Label>(again, "lblNoteInstallMode").Visible);
                again.Close();
            }
        }

        [Fact]
        public void InstallationModeIsSaved()
        {
            SerialPort.ReaderSettings = new byte[] { 0x01, 0x03, 0x01, 0x01 };
            ConnectAndReadSettings(form);
            Find<Button>(form, "btnSetInstallmode").PerformClick();
            WaitFor(() => Status == "Saved Successfully");
        }

        [Fact]
        public void ClosingEndsConfiguration()
        {
            ChoosePort(form, "COM3");
            // SerialPort.Write prints each frame sent to COM3 as "COM3 <- " and its bytes in hex,
            // so capturing Console.Out records what closing sends.
            TextWriter console = Console.Out;
            var sent = new StringWriter();
            Console.SetOut(sent);
            try
            {
                form.Close();
            }
            finally
            {
                Console.SetOut(console);
            }
            // The last byte is the checksum: FF+FF+FF+22+09+13+00+24 = 0x35F, low byte 0x5F.
            Assert.Contains("COM3 <- FF FF FF 22 09 13 00 24 5F", sent.ToString());
        }

        [Fact]
        public void NoReaderOnThePortCantConnect()
        {
            Connect(form, "COM1");
            // Writes to COM1 get no reply, so the form must give up by itself.
            WaitFor(() => Status == "Can't connect to reader");
        }
    }
}
