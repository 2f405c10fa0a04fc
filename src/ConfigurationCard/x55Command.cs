/*
 * Builds and checks the byte frames exchanged with the reader: fixed command frames that begin
 * with the sync bytes, a checksum rule, and text for error codes. getChecksum is used both when
 * sending and when parsing replies in the form. The getters hand out the stored arrays, so a
 * caller that edits a returned frame also changes it for later calls.
 */
using System;

namespace ConfigurationCard
{
    public class x55Command
    {

        public const byte StartConfiguration = 0X20;
        public const byte SetData = 0X21;
        public const byte GetData = 0X22;
        public const byte ResetReader = 0X23;
        public const byte EndConfiguration = 0X24;

        public int dataLengthCommandOnly { get; private set; }

        public int dataLengthWithData { get; private set; }

        public byte PacketLength { get ; set ; }
        public byte DestId { get ; set ; }
        public byte MessageNum { get ; set ; }
        public byte Checksum { get; set; }

        /// <summary>
        /// Four data bytes that the form fills before copying them into SendData at offset 8.
        /// </summary>
        public byte[] Data { get; set; } = new byte[4];
        public byte[] SendData { get; set ; }
      
        public   byte[] sync = { 0xFF, 0xFF, 0xFF, 0x22 };


        private byte[] connectionCommand= { 0xFF, 0xFF, 0xFF, 0x22, 0x09, 0x13, 0x00, StartConfiguration, 0x5b };
        private byte[] disconnectionCommand = { 0xFF, 0xFF, 0xFF, 0x22, 0x09, 0x13, 0x00, EndConfiguration, 0x5f };
        private byte[] ConfigurationCommand = { 0xFF, 0xFF, 0xFF, 0x22, 0x09, 0x13, 0x00, GetData, 0x5d };
        private byte[] installModeCommand = { 0xFF, 0xFF, 0xFF, 0x22, 0x09, 0x13, 0x00, GetData, 0X00 };


        public x55Command()
        {
            dataLengthCommandOnly = 0x08;
            dataLengthWithData = 0x0c;
        }




        /// <summary>
        /// Adds every byte except the last and keeps the low 8 bits. Example: for {0x10, 0xF0,
        /// 0x05, x} the sum is 0x105, so the result is 0x05. The last slot is skipped because it
        /// holds the checksum itself.
        /// </summary>
        public byte getChecksum(byte[] ba)
        {
            int checksum = 0;
            for (int val = 0; val < ba.Length - 1; val++)
            {
                checksum += ba[val];
            }
            return (byte)checksum;
        }

       
        public byte[] GetConnectionCommand()
        {
           
            return connectionCommand;
        }
        public byte[] GetConfigurationCommand()
        {
          
            return ConfigurationCommand;
        }

        public byte[] GetDisconnectionCommand()
        {

            return disconnectionCommand;
        }

        /// <summary>
        /// Returns a copy one byte longer than SendData with the checksum in the new last byte.
        /// That slot starts at zero, so skipping the write for a zero sum gives the same result.
        /// </summary>
        public byte[] SetChecksum()
        {
            byte[] data = new byte[SendData.Length + 1];
            if (SendData == null)
            {
                return null;
            }
            Array.Copy(SendData, data, SendData.Length);
            if (getChecksum(data) > 0)
            {
                data[data.Length - 1] = getChecksum(data);
            }
            if (data.Length > SendData.Length)
            {
                return data;
            }
            return null;
        }

        /// <summary>
        /// Maps the error code from byte 8 of a 193 reply to display text, and unlisted codes get
        /// the default message.
        /// </summary>
        public string GetNackString(byte nack)
        {
            switch (nack)
            {
                case 0x01: return "SYNC ISSUE";
                case 0x02: return "WRONG LENGTH";
                case 0x03: return "WRONG DESTENATION ID";
                case 0x04: return "WRONG MESSEGE NUMBER";
                case 0x05: return "WORNG COMMAND";
                case 0x06: return "WRONG DATA RECIVED";
                case 0x07: return "WRONG CHECK SUM";
                case 0x08: return "READER SET TO CLOCK AND DATA (Check Reader Manual)";

                default: return "UNKOWN ERROR";
                    

            }
        }

    }
}
