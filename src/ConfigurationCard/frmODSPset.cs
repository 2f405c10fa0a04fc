/*
 * Runs a serial configuration dialog for a reader. The user picks a COM port, which is opened at
 * 9600 8N1, then connects, reads and saves OSDP settings using frames built by x55Command. Each
 * outgoing frame goes through sendRequestToX55, which stamps a message number and checksum and
 * resends it from a background task until the DataReceived handler flags a reply. Replies are
 * parsed on the serial thread into the shared fields isOSDP, OSDPAddress and isHostControlled,
 * then pushed to the controls through Invoke. A connect acknowledgement triggers a configuration
 * read, while an acknowledgement after a save reports success instead.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ConfigurationCard
{
    public partial class frmODSPset : Form
    {
        /// <summary>
        /// Null until a real port is chosen in the combo box, and replaced rather than reused on
        /// every new selection.
        /// </summary>
        private SerialPort serialport;
        /// <summary>
        /// Builds and checks every frame. Its command getters return the stored arrays, so sends
        /// modify them in place.
        /// </summary>
        private x55Command _x55Command;
        private bool isOSDP;
        private bool isHostControlled;
        private int OSDPAddress;
        string[] ports;
        /// <summary>
        /// Set true once a well-formed ack or nack arrives, and cleared by a sync or checksum
        /// failure. setStatusLabel uses it to tell a bad reply from no reader.
        /// </summary>
        private bool isx55found;
        /// <summary>
        /// isAck and isNack end the resend loop in sendRequestToX55. They are written on the serial
        /// thread and read on the task thread.
        /// </summary>
        private bool isAck;
        /// <summary>
        /// True between saveToReader and its acknowledgement, so a 192 reply is taken as save
        /// confirmation rather than a prompt to read the configuration.
        /// </summary>
        private bool isSet;
        private bool isNack;

        /// <summary>
        /// Stamped into byte 6 of each outgoing frame, then incremented, so a reply must echo
        /// messageNum-1. Example: the first send carries 1 and messageNum becomes 2, so the reply
        /// needs buff[6] == 1.
        /// </summary>
        private int messageNum = 1;

        public frmODSPset()
        {
            InitializeComponent();
            // Hooking FormClosing lets the reader receive the end-configuration frame however the
            // window is closed.
            this.FormClosing += new FormClosingEventHandler(onClose);

            initform();
        }

        private void onClose(object sender, FormClosingEventArgs e)
        {

            frmClose();
        }

        private void initform()
        {
            setStatusLabel(false);
            btnConnect.Enabled = false;
            lblNoteInstallMode.Text = "Note: By clicking this button, the reader deletes the "+Environment.NewLine+"existing  key and sets the reader into non-secure mode.";
            OSDPAddress = (int)numOSDPAddress.Value;
            ckbIsHost.Checked = true;
            isHostControlled =ckbIsHost.Checked ;
            btnSetInstallmode.Enabled = false;
            _x55Command = new x55Command();
            // Index 0 is a placeholder, and cmbComPort_SelectedIndexChanged treats it as no port
            // and opens nothing.
            cmbComPort.Items.Add("--Select port--");
            cmbComPort.SelectedItem = 0;
            cmbComPort.Text = "--Select port--";
            try
            {
                // If listing ports throws, ports stays null and only the placeholder is offered.
                ports = SerialPort.GetPortNames();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            if (ports != null)
            {
                foreach (string port in ports)
                {
                    try
                    {
                        cmbComPort.Items.Add(port);
                    }
                    catch (Exception)
                    {
                    }

                }
            }

            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;

            
        }

        /// <summary>
        /// Only the disconnected text depends on isx55found: a reader that answered before shows
        /// Bad Response, otherwise Not Connected.
        /// </summary>
        private void setStatusLabel(bool connected)
        {
            if (connected)
            {
                setLblStatus("Connected", System.Drawing.Color.Green);
            }
            else
            {
                if (isx55found)
                {
                    setLblStatus("Bad Response from  reader", System.Drawing.Color.Red);
                }
                else
                {
                    setLblStatus("Not Connected", System.Drawing.Color.Red);

                }

            }
        }

        private void Cancelbtn_Click(object sender, EventArgs e)
        {
            // frmClose runs first while the port is open. Close then fires onClose, whose second
            // frmClose call finds the port closed and does nothing.
            frmClose();
            this.Close();

           
        }

        private void btnGet_Click(object sender, EventArgs e)
        {
            // Only sends once a reader has replied with a valid frame.
            if (isx55found)
            {
                sendRequestToX55(_x55Command.GetConfigurationCommand());
            }
        }

        private void cmbComPort_SelectedIndexChanged(object sender, EventArgs e)
        {

            if (cmbComPort.SelectedIndex == 0)
            {
                setStatusLabel(false);
                return;
            }
            // The old port is unsubscribed and disposed before a new one is made, so the handler
            // stays attached to one port.
            if (serialport != null)
            {
                serialport.DataReceived -= new SerialDataReceivedEventHandler(serialport_DataReceived);
                serialport.Dispose();
            }
            serialport = null;

            // Opens at 9600 baud, no parity, 8 data bits and one stop bit, with no handshake and
            // 500 ms read and write timeouts.
            serialport = new SerialPort(cmbComPort.Text, 9600, Parity.None, 8, StopBits.One);
            serialport.Handshake = Handshake.None;
            serialport.WriteTimeout = 500;
            serialport.ReadTimeout = 500;
            try
            {
                serialport.Open();
                // Discards stale bytes so the first reply is not mixed with leftover data.
                clearSPBuffer();
            }
            catch (Exception)
            {
                serialport.Dispose();
                btnConnect.Enabled = false;
                setLblStatus("can't open Port", System.Drawing.Color.Red);
                MessageBox.Show("can't open port");
                return;
            }

            if (serialport.IsOpen)
            {
                setLblStatus(cmbComPort.Text + " OPENED", System.Drawing.Color.Green);
                // The handler is attached only after a successful open. The failure paths leave
                // btnConnect disabled, so nothing can be sent.
                serialport.DataReceived += new SerialDataReceivedEventHandler(serialport_DataReceived);
                btnConnect.Enabled = true;

            }
            else
            {
                serialport.Dispose();
                btnConnect.Enabled = false;
                setLblStatus("can't open Port", System.Drawing.Color.Red);
                MessageBox.Show("can't open port");
            }
        }




        private void setLblStatus(string msg, System.Drawing.Color color)
        {
            // Called from the serial DataReceived thread and the resend task as well as the UI
            // thread, so writes are marshalled with Invoke when needed.
            if (lblStatus.InvokeRequired)
            {
                lblStatus.Invoke(new MethodInvoker(delegate
                {
                    lblStatus.Text = msg;
                    lblStatus.ForeColor = color;
                }));
            }
            else
            {
                lblStatus.Text = msg;
                lblStatus.ForeColor = color;
            }
        }

        private void serialport_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // Reads only when exactly 9, 10 or 13 bytes are waiting, and any other count is
                // left in the buffer for a later event. Exceptions are swallowed so a read error
                // does not escape the serial event.
                if (serialport.BytesToRead == 9 || serialport.BytesToRead == 13 || serialport.BytesToRead == 10)
                {
                    byte[] buff = new byte[serialport.BytesToRead];
                    serialport.Read(buff, 0, buff.Length);
                    parseReceivedData(buff);
                }
            }
            catch (Exception)
            {
            }
        }



        private void clearSPBuffer()
        {
            if (serialport.IsOpen)
            {
                serialport.DiscardInBuffer();
                serialport.DiscardOutBuffer();
            }
        }


        private void parseReceivedData(byte[] buff)
        {
            // Frames outside 9 to 13 bytes are ignored. The reads of buff[9] and buff[11] below
            // rely on the 13-byte configuration reply.
            if (buff.Length < 9 || buff.Length> 13)
            {
                return;
            }

            // Any frame of acceptable length sets isAck, which stops the resend loop even when the
            // checks below reject the frame.
            isAck = true;
            this.UseWaitCursor = false;
            // A frame is accepted only if its last byte equals the sum of the others, byte 4
            // equals the frame length, and byte 6 echoes the last message number sent.
            if (buff[buff.Length-1] == _x55Command.getChecksum(buff) && buff[4] == buff.Length && buff[6] == messageNum-1)
            {
                byte[] syncArray = new byte[4];

                Array.Copy(buff, 0, syncArray, 0, 4);
                // Bytes 0 to 3 must equal the sync prefix, otherwise the reply counts as a nack
                // and the reader as not found.
                if (!syncArray.SequenceEqual(_x55Command.sync))
                {
                    isNack = true;
                    isx55found=false;
                    return;
                }

                // 192 is handled as an acknowledgement. With no save pending, the code waits 800
                // ms and asks for the configuration, so connecting leads straight into a read.
                if (buff[7] == 192)
                {
                  
                    isAck = true;
                    isx55found = true;
                    setStatusLabel(true);
                    Thread.Sleep(800);
                    if (!isSet)
                    {
                        sendRequestToX55(_x55Command.GetConfigurationCommand());

                    }
                    else
                    {
                        setLblStatus("Saved Successfully", System.Drawing.Color.Green);
                        isSet = false;
                    }

                }

                // 193 carries an error code in byte 8, which is shown as text via GetNackString.
                if (buff[7] == 193)
                {

                    isNack = true;
                    isx55found = true;
                    setLblStatus(_x55Command.GetNackString(buff[8]), System.Drawing.Color.Red);
                }

                // 194 is the configuration reply, with byte 8 as the OSDP flag, byte 9 as the
                // address and byte 11 as the host flag. Flags must be 0 or 1 and the address 0 to
                // 31. An out-of-range address or host flag returns before refreshFrm, leaving the
                // controls unchanged.
                if (buff[7] == 194)
                {
                    isAck = true;
                    //buff[8] isOSDP
                    if (buff[8] <= 1)
                    {
                        isOSDP = buff[8] == 1;
                    }
                    else
                    {
                        setLblStatus("Wrong OSDP status", System.Drawing.Color.Red);
                    }

                    // buff[9] drive address

                    if (buff[9] <= 31 && buff[9] >= 0)
                    {
                        OSDPAddress = buff[9];
                    }
                    else
                    {
                        setLblStatus("Wrong OSDP Address", System.Drawing.Color.Red);
                        return;
                    }


                    //buff[11] isHostControlled
                    if (buff[11] <= 1)
                    {

                        isHostControlled = buff[11] == 1;

                    }
                    else
                    {
                        setLblStatus("Wrong Host Controlled", System.Drawing.Color.Red);
                        return;
                    }
                    refreshFrm();
                    return;
                }
            }
            else
            {
                
                isx55found = false;
                setLblStatus("Invalid Data Received, Try Again", System.Drawing.Color.Red);


            }

            
        }

        /// <summary>
        /// Setting the Checked properties raises their CheckedChanged handlers, which enable the
        /// address and host controls to match isOSDP. The install-mode button is only ever enabled
        /// here, when OSDP is reported on.
        /// </summary>
        private void refreshFrm()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate
                {
                    ckbIsOSDP.Enabled = true;
                    numOSDPAddress.Enabled = isOSDP;
                    ckbIsOSDP.Checked = isOSDP;
                    ckbIsHost.Checked = isHostControlled;
                    // The address is limited to 0 to 31 by parseReceivedData, which fits the
                    // control's Maximum.
                    numOSDPAddress.Value = OSDPAddress;
                    if (isOSDP)
                    {
                        btnSetInstallmode.Enabled = true;
                        lblNoteInstallMode.Visible = true;
                    }

                }));
            }
            else
            {
                ckbIsOSDP.Enabled = true;
                numOSDPAddress.Enabled = isOSDP;
                ckbIsOSDP.Checked = isOSDP;
                ckbIsHost.Checked = isHostControlled;
                numOSDPAddress.Value = OSDPAddress;

                if (isOSDP)
                {
                    btnSetInstallmode.Enabled = true;
                    lblNoteInstallMode.Visible = true;
                }
            }

        }

        private void btnConnect_Click(object sender, EventArgs e)
        {

            sendRequestToX55(_x55Command.GetConnectionCommand());
        }

        /// <summary>
        /// Stamps messageNum into byte 6 and recomputes the checksum into the last byte, writing
        /// into the caller's array.
        /// </summary>
        private void sendRequestToX55(byte[] request)
        {
            this.UseWaitCursor = true;
            request[6] = (byte)messageNum;
            request[request.Length - 1] = _x55Command.getChecksum(request);
         
    
            messageNum++;
            
            int count = 0;
            isAck = false;
            isNack = false;
            
            // Writes the frame and waits 1.5 s, repeating until parseReceivedData sets isAck or
            // isNack. Example: with no reply, writes go out at about 0, 1.5, 3, 4.5 and 6 s, and
            // the failure message follows the fifth.
            Task.Factory.StartNew(new Action(() =>
            {

                while (!isAck && !isNack)
                {
                    if (serialport.IsOpen)
                    {
                        // Clearing the buffers before each retry drops any partial reply to an
                        // earlier attempt.
                        clearSPBuffer();
                        serialport.Write(request, 0, request.Length);
                        count++;
                    }

                    if (count == 5)
                    {
                        this.UseWaitCursor = false;
                        setLblStatus("Can't connect to reader", System.Drawing.Color.Red);
                        return;
                    
                    }

                    Thread.Sleep(1500);

                }
            }));
        }

        private void btnSet_Click(object sender, EventArgs e)
        {
            saveToReader();
        }

        /// <summary>
        /// Builds a 13-byte set frame with sync in bytes 0 to 3, the length in byte 4, SetData in
        /// byte 7, and the OSDP flag, address, a fixed 1 and the host flag in bytes 8 to 11.
        /// SendData is sized 12 here and SetChecksum adds the 13th byte, which is why byte 4 is
        /// Length + 1.
        /// </summary>
        private void saveToReader()
        {
            isSet = true;
            _x55Command.SendData = new byte[_x55Command.dataLengthWithData];
            _x55Command.Data[0] = isOSDP ? (byte)0x01 : (byte)0x00;
            _x55Command.Data[3] = isHostControlled ? (byte)0x01 : (byte)0x00;
            _x55Command.Data[2] = 0x01;
            _x55Command.Data[1] = (byte)OSDPAddress;
            Array.Copy(_x55Command.sync, _x55Command.SendData, _x55Command.sync.Length);
            Array.Copy(_x55Command.Data, 0, _x55Command.SendData, 8, _x55Command.Data.Length);

            _x55Command.SendData[5] = 0x13;
            // Byte 6 stays zero here because sendRequestToX55 overwrites it with messageNum and
            // recalculates the checksum.
            _x55Command.SendData[6] = 0x00;
            _x55Command.SendData[7] = x55Command.SetData;
            _x55Command.SendData[4] = (byte)(_x55Command.SendData.Length + 1);
            _x55Command.SendData = _x55Command.SetChecksum();

            sendRequestToX55(_x55Command.SendData);
        }

        private void frmODSPset_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// The end-configuration frame is written as stored, without the message-number stamping
        /// that sendRequestToX55 applies.
        /// </summary>
        private void frmClose()
        {
            if (serialport != null && serialport.IsOpen)
            {
                serialport.Write(_x55Command.GetDisconnectionCommand(), 0, _x55Command.GetDisconnectionCommand().Length);
                serialport.Close();
                serialport.Dispose();
            }
        }

        /// <summary>
        /// Turning OSDP off disables the address and host controls but keeps this box enabled so
        /// OSDP can be turned back on.
        /// </summary>
        private void ckbIsOSDP_CheckedChanged(object sender, EventArgs e)
        {
            isOSDP = ckbIsOSDP.Checked;
            ckbIsOSDP.Enabled = true;
            numOSDPAddress.Enabled = isOSDP;
            ckbIsHost.Enabled = isOSDP;
        }

        private void numOSDPAddress_ValueChanged(object sender, EventArgs e)
        {
            OSDPAddress =(int) numOSDPAddress.Value;
        }

        private void ckbIsHost_CheckedChanged(object sender, EventArgs e)
        {
            isHostControlled = ckbIsHost.Checked;
        }

        /// <summary>
        /// Runs the same save as btnSet, using the current form values.
        /// </summary>
        private void btnSetInstallmode_Click(object sender, EventArgs e)
        {

            saveToReader();
        }
    }
}
