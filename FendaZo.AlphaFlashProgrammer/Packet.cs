/*
 * Builds framed packets from a command byte, a subcommand byte and an optional payload that
 * subclasses set or append to. ToByteArray writes a fixed four-byte header, a big-endian length,
 * the two command bytes, the payload and an XOR checksum.
 */
namespace FendaZo.AlphaFlashProgrammer
{
	using System.Net;
	using System.Text;
	using System;

	public class Packet
	{
		private char command;
		private char subcommand;
		private byte[] payload;

		public char Command
		{
			get { return command; }
		}

		public char Subcommand
		{
			get { return subcommand; }
		}

		public byte[] Payload
		{
			get { return payload; }

			protected set
			{
				// Stores a copy, so later changes to the caller's array leave the packet
				// unchanged.
				payload = new byte[value.Length]; 
				value.CopyTo(payload, 0);
			}
		}

		public static byte[] StrToByteArray(string str)
		{
			ASCIIEncoding encoding = new ASCIIEncoding();

			return encoding.GetBytes(str);
		}

		public Packet(char command, char subcommand)
		{
			this.command = command;
			this.subcommand = subcommand;
		}

		public void AddToPayload(byte[] bytes)
		{
			if (payload == null)
			{
				payload = new byte[0];
			}
			byte[] newPayload = new byte[payload.Length + bytes.Length];
			payload.CopyTo(newPayload, 0);
			bytes.CopyTo(newPayload, payload.Length);
			payload = newPayload;
		}

		/// <summary>
		/// XORs every byte from index 8 on, which covers command, subcommand and payload; the last
		/// slot is still zero at this point, so it adds nothing.
		/// </summary>
		private byte GetChecksum(byte[] packet)
		{
			byte checksum = 0x00;
			int count = 1;

			foreach (byte b in packet)
			{
				if (count++ > 8)
				{
					checksum ^= b;
				}
			}

			return checksum;
		}

		public byte[] ToByteArray()
		{
			// With no payload, command 0x02 and subcommand 0x01 give 11 bytes, a length field of 3
			// (command, subcommand, checksum) and checksum 0x03.
			int total_length = 11;
			int payload_length = 3;

			if (this.payload != null)
			{
				total_length += payload.Length;
				payload_length += payload.Length;
			}

			byte[] packet = new byte[total_length];

			packet[0] = 0x41;
			packet[1] = 0x54;
			packet[2] = 0x42;
			packet[3] = 0x4c;

			byte[] len = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(payload_length));
			len.CopyTo(packet, 4);

			packet[8] = (byte)(this.command);
			packet[9] = (byte)(this.subcommand);

			if (this.payload != null)
			{
				this.payload.CopyTo(packet, 10);
			}

			packet[total_length - 1] = this.GetChecksum(packet);

			return packet;
		}

		public override string ToString()
		{
			StringBuilder str = new StringBuilder();

			byte[] packet = this.ToByteArray();

			foreach (byte b in packet)
			{
				str.Append(b.ToString("X2"));
			}

			return str.ToString();
		}
	}
}
