using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Brimedor.DataStructures
{
	/// <summary>
	/// Reads CSV text one row at a time. A cell in double quotes may hold the separator, line
	/// breaks and doubled quotes, each "" standing for one ".
	/// </summary>
	public class ByteReader
	{
		private readonly string _text;
		private int _offset;

		public ByteReader(byte[] bytes)
		{
			// UTF-8, or the encoding a byte order mark names; the mark is not part of the text.
			using (var reader = new StreamReader(new MemoryStream(bytes), Encoding.UTF8))
			{
				_text = reader.ReadToEnd();
			}
		}

		/// <summary>
		/// Returns the cells of the next row, or null when no text is left. A row ends at "\r\n",
		/// "\n" or "\r" outside quotes, so an empty line is one empty cell.
		/// </summary>
		public List<string> ReadCSV(char separator)
		{
			if (_offset >= _text.Length)
			{
				return null;
			}

			var cells = new List<string>();
			var cell = new StringBuilder();
			var quoted = false;
			while (_offset < _text.Length)
			{
				char c = _text[_offset++];
				if (quoted)
				{
					if (c != '"')
					{
						cell.Append(c);
					}
					else if (_offset < _text.Length && _text[_offset] == '"')
					{
						cell.Append(c);
						_offset++;
					}
					else
					{
						quoted = false;
					}
				}
				else if (c == '"' && cell.Length == 0)
				{
					quoted = true;
				}
				else if (c == separator)
				{
					cells.Add(cell.ToString());
					cell.Length = 0;
				}
				else if (c == '\n' || c == '\r')
				{
					if (c == '\r' && _offset < _text.Length && _text[_offset] == '\n')
					{
						_offset++;
					}
					break;
				}
				else
				{
					cell.Append(c);
				}
			}
			cells.Add(cell.ToString());
			return cells;
		}
	}
}
