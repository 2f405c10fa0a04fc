using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConfigurationCard.Tests
{
    public class FormTests
    {
        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void WindowStartsNotConnected()
        {
            using (var form = new frmODSPset())
            {
                form.Show();
                Application.DoEvents();
                Assert.Equal("OSDP Reader Configuration", form.Text);
                Assert.Equal("--Select port--", Find<ComboBox>(form, "cmbComPort").Items[0]);
                Assert.Equal("Not Connected", Find<Label>(form, "lblStatus").Text);
                Assert.False(Find<Button>(form, "btnConnect").Enabled);
            }
        }
    }
}
