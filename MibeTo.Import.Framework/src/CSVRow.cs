/*
 * Splits one text line into trimmed fields, honouring double quotes that open at line start or
 * right after a separator and close right before a separator.
 */
namespace MibeTo.Import.Framework
{
	using System;
	using System.Text;

	public class CSVRow : Row
	{
		private static char QuotedChar = char.Parse("\"");

		protected internal CSVRow(CSVDocument parent, int rowIndex, string line) : base(parent, rowIndex)
		{
			this.__parseLine(line);
		}

		private void __parseLine(string line)
		{
			if(line == null )
			{
				throw new ArgumentNullException("line");
			}
			
			char[] chars = line.ToCharArray();

			// An empty line yields a row with no fields.
			if(chars.Length == 0 )
			{
				return;
			}
			
			char sep = ((CSVDocument)Parent).Separator;
			bool inQuotedString = false;
			System.Text.StringBuilder charTok = new StringBuilder();

			for(int i = 0; i < chars.Length; i++)
			{
				char c = chars[i];

				// With ';', the line a;"b;c";d gives a, b;c and d: the quotes are dropped and the
				// inner ';' is kept, while a quote in mid-field stays as text.
				if(c == QuotedChar)
				{
					if(inQuotedString == true)
					{
						int j = i + 1;
						if(chars.Length > j)
						{
							if(chars[j] == sep)
							{
								inQuotedString = false;
							}
							else
							{
								charTok.Append(c);
							}
						}
					}
					else 
					{
						int j = i - 1;
						if(j > -1)
						{
							if(chars[j] == sep)
							{
								inQuotedString = true;
							}
							else
							{
								charTok.Append(c);
							}
						}
						else
						{
							inQuotedString = true;
						}
					}
				}
				else if(c == sep)
				{
					if(inQuotedString == true)
					{
						charTok.Append(c);
					}
					else
					{
						this.Add(charTok.ToString());
						charTok = new StringBuilder();
					}
				}
				else
				{
					charTok.Append(c);
				}
			}
			// A trailing separator adds no empty field: a;b; yields only a and b.
			if(chars[chars.Length - 1] != sep)
			{
				this.Add(charTok.ToString());
			}
		}
	}
}
