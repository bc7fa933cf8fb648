/*
 * Turns a marked-up label string into a flat array of TagObject items. tokenize fills parallel
 * arrays of token codes and texts, and parseTags then walks them through nextToken, building one
 * object per text run, line break, carriage return, backspace or @-delimited tag. For tags,
 * parseObject and parseAttribute fill in the name and attribute pairs of the object that parseTags
 * has already added. The arrays and cursor fields are instance state reset by each parseTags call.
 */
using System;

namespace SELTANIA.RChart.Tags
{
	/**
	 * This class parses lines with special tags and translates them into TagObject objects.
	 */
	public class TagParser
	{


		// private members

		private const int T_TAG_DELIMITER = 0;
		private const int T_STRING = 1;
		private const int T_EQUALS = 2;
		private const int T_LF = 3;
		private const int T_CR = 4;
		private const int T_BACKSPACE = 5;
		private const int T_END = 6;

		/// <summary>
		/// tokenize sizes both arrays to the input: every token takes at least one character,
		/// plus the final T_END.
		/// </summary>
		private int[] items = new int[100];
		private String[] values = new String[100];
		/// <summary>
		/// counter is the number of tokens tokenize has stored, including T_END; currentPos is the
		/// index of the next token nextToken will read.
		/// </summary>
		private int counter = 0;
		private int currentItem = 0;
		private int currentPos = 0;
		private String currentValue;



		/// <summary>
		/// Entered with currentItem on the opening delimiter. Returns after consuming the closing
		/// '@', so currentItem is on the token that follows. Stray tokens such as a lone '=' are
		/// skipped, and if the tag has no closing '@' the loop runs to T_END.
		/// </summary>
		private void parseObject(TagObject obj)
		{
			nextToken();
			if (currentItem != T_STRING)
				reportError("Object name expected");
			else
			{
				obj.setAttribute(TagObject.ATT_OBJECT_NAME, currentValue);
				nextToken();
				while (currentItem != T_END)
				{
					switch (currentItem)
					{
						case T_STRING:
							parseAttribute(obj);
							// A failed attribute may stop on the closing '@', which ends the object.
							if (currentItem != T_TAG_DELIMITER)
								nextToken();
							break;
						case T_TAG_DELIMITER:
							nextToken();
							return;
						default:
							nextToken();
							break;
					}
				}
			}

		}

		/// <summary>
		/// The attribute name is uppercased but the value keeps its case, so size='12' is stored
		/// under SIZE with value 12.
		/// </summary>
		private void parseAttribute(TagObject obj)
		{
			String name = currentValue.ToUpper();
			nextToken();
			if (currentItem != T_EQUALS)
				reportError("Sign = expected after attribute name");
			else
			{
				nextToken();
				if (currentItem != T_STRING)
					reportError("Value for attribute expected");
				else
					obj.setAttribute(name, currentValue);
			}
		}

		private void reportError(String s)
		{
			Console.WriteLine(s);
		}

		/// <summary>
		/// Once past the last stored token, every call yields T_END with an empty value. Delimiter
		/// and control tokens read a null value, because tokenize stores no text for them.
		/// </summary>
		private void nextToken()
		{
			if (currentPos >= counter)
			{
				currentValue = "";
				currentItem = T_END;
			}
			else
			{
				currentValue = values[currentPos];
				currentItem = items[currentPos++];
			}
		}

		/**
		 * this method parses a given String and returns the Objects as an array
		 */
		public TagObject[] parseTags(String tags)
		{
			// Example, with \n written as a backslash followed by n: Hi @FONT SIZE='12'@\nX gives
			// the tokens STRING "Hi ", delimiter, FONT, SIZE, EQUALS, 12, delimiter, LF, X, END.
			// This yields a STRING object, an OBJECT named FONT with SIZE 12, an LF object and a
			// STRING object.
			tokenize(tags);
			Vector v = new Vector();
			currentPos = 0;
			nextToken();
			while (currentItem != T_END)
			{
				switch (currentItem)
				{
					case T_TAG_DELIMITER:
						// The delimiter's value is null, which setAttribute ignores, so the object
						// holds only its TYPE until parseObject adds the name and attributes.
						TagObject obj = new TagObject(TagObject.TAG_OBJECT, currentValue);
						v.addElement(obj);
						parseObject(obj);
						break;
					case T_STRING:
						v.addElement(new TagObject(TagObject.TAG_STRING, currentValue));
						nextToken();
						break;
					case T_LF:
						v.addElement(new TagObject(TagObject.TAG_LF));
						nextToken();
						break;
					case T_CR:
						v.addElement(new TagObject(TagObject.TAG_CR));
						nextToken();
						break;
					case T_BACKSPACE:
						v.addElement(new TagObject(TagObject.TAG_BACKSPACE));
						nextToken();
						break;
					default:
						nextToken();
						break;
				}
			}
			TagObject[] res = new TagObject[v.size()];
			for (int i = 0; i < res.GetLength(0); i++)
				res[i] = (TagObject)v.elementAt(i);
			return res;

		}

		/// <summary>
		/// Empty buffers are dropped, so two spaces in a row inside a tag produce no empty STRING
		/// token.
		/// </summary>
		private void addItem(String currentItem)
		{
			if (currentItem.Length > 0)
			{
				values[counter] = currentItem;
				items[counter++] = T_STRING;
			}
		}

		/// <summary>
		/// Outside a tag, text accumulates until an unescaped '@' or an escaped n, b or r. Inside a
		/// tag, spaces split words, and '=' and the closing '@' become their own tokens. A quote
		/// starts a literal that keeps everything, spaces and '@' included, up to the next
		/// unescaped quote.
		/// </summary>
		private void tokenize(String s)
		{

			bool strLiteral = false;
			bool tag = false;
			bool escapeMode = false;
			int dl = 0;
			counter = 0;
			items = new int[s.Length + 1];
			values = new String[s.Length + 1];

			int pos = 0;
			char curr = ' ';
			char backSlash = '\\';
			String currItem = "";
			bool eop = pos >= s.Length;
			bool handled = false;
			while (!eop)
			{
				dl++;
				if (dl > 1000)
				{
					break;
				}
				escapeMode = false;
				eop = pos >= s.Length;
				if (eop)
					break;

				curr = ' ';
				if (!eop)
					curr = s[pos];
				handled = false;

				// escape mode
				if (curr == backSlash)
					if (pos + 1 < s.Length)
					{
						// A backslash used as the last character becomes a blank and ends the
						// scan.
						pos++;
						curr = s[pos];
						escapeMode = true;
					}
					else
					{
						curr = ' ';
						eop = true;
					}

				// if we are in String mode, everything is written in the buffer.
				if (strLiteral)
				{
					// An escaped quote is kept as text. A literal left open at the end of input is
					// still emitted by the final addItem.
					if (!eop)
						if (curr != '\'' || escapeMode)
							currItem += curr;
					if ((curr == '\'' && !escapeMode) || eop)
					{
						strLiteral = false;
						values[counter] = currItem;
						items[counter++] = T_STRING;
						currItem = "";
					}
					handled = true;
				}
				else
					if (tag)
				{
					if (curr == '@')
					{
						addItem(currItem);
						currItem = "";
						items[counter++] = T_TAG_DELIMITER;
						handled = true;
						tag = false;
					} // name end
					else
						if (curr == '=')
					{
						addItem(currItem);
						currItem = "";
						items[counter++] = T_EQUALS;
						handled = true;
					} // item end
					else
						if (curr == '\'')
					{
						addItem(currItem);
						currItem = "";
						strLiteral = true;
						handled = true;
					} // string start
					else
						if (curr == ' ')
					{
						addItem(currItem);
						currItem = "";
						handled = true;
					} // item end
					else
					{
						currItem += curr;
						handled = true;
					}
				}// name character
				else
					if (curr == '@' && !escapeMode)
				{
					addItem(currItem);
					currItem = "";
					items[counter++] = T_TAG_DELIMITER;
					tag = true;
					handled = true;
				} // object start
				else
					if (escapeMode && curr == 'n')
				{
					addItem(currItem);
					currItem = "";
					items[counter++] = T_LF;
					handled = true;
				} // <LF>
				else
					if (escapeMode && curr == 'b')
				{
					addItem(currItem);
					currItem = "";
					items[counter++] = T_BACKSPACE;
					handled = true;
				} // <BACKSPACE>
				else
					if (escapeMode && curr == 'r')
				{
					addItem(currItem);
					currItem = "";
					items[counter++] = T_CR;
					handled = true;
				} // <CR>
				else
				{
					// Escaped characters other than n, b and r are kept without the backslash, so
					// an escaped '@' or a doubled backslash gives one literal character.
					currItem += curr;
					handled = true;
				}// normal text 

				if (handled)
				{
					// advance to next token
					pos++;
					curr = ' ';
				}

				if (eop)
					break;
			}
			// Flushes leftover text, then appends the T_END marker that parseTags and parseObject
			// stop on.
			addItem(currItem);
			items[counter++] = T_END;
		}
	}
}
