/*
 * Turns label text with inline markup into a flat sequence of tag objects. TagParser.tokenize
 * first splits the whole string into parallel arrays of token kinds and texts. parseTags then
 * walks those tokens with nextToken, emitting one TagObject per plain-text run, per \n, \r or \b
 * escape, and per '@'-delimited object, whose name and name='value' attributes parseObject and
 * parseAttribute store in it. TagObject is a case-sensitive string map whose getters return "" for
 * absent keys. The parser keeps its tokens and read position in fields, so one parseTags call must
 * finish before the next starts on the same instance.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace SELTANIA.RChart.Tags 
{
	#region TagObject

	public class TagObject 
	{
		/// <summary>
		/// TAG_* are the TYPE values parseTags assigns: OBJECT for an '@' tag, STRING for plain
		/// text, and BACK, CR and LF for the escapes \b, \r and \n.
		/// </summary>
		public static String TAG_OBJECT     = "OBJECT";
		public static String TAG_STRING     = "STRING";
		public static String TAG_BACKSPACE  = "BACK";
		public static String TAG_CR         = "CR";
		public static String TAG_LF         = "LF";

		/// <summary>
		/// Object names in upper case; parseObject stores the name as typed, but compareAtt ignores
		/// case, so a name written as 'color' still matches OBJ_COLOR.
		/// </summary>
		public static String OBJ_IMAGE      = "IMAGE";
		public static String OBJ_COLOR      = "COLOR";
		public static String OBJ_FONT       = "FONT";
		public static String OBJ_BACKGROUND = "BACKGROUND";
		public static String OBJ_BORDER     = "BORDER";
		public static String OBJ_ROTATION   = "ROTATION";
		public static String OBJ_POSITION   = "POSITION";
		public static String OBJ_CLICKINFO  = "CLICKINFO";
		public static String OBJ_ALIGN      = "ALIGN";		
		public static String OBJ_NAME       = "NAME";
		public static String OBJ_SIZE       = "SIZE";
		public static String OBJ_ANCHOR     = "ANCHOR";
        public static String OBJ_TIP        = "TIP";
        public static String OBJ_MARGIN     = "MARGIN";

		/// <summary>
		/// Keys under which the parser stores the tag type, the name after the opening '@' and the
		/// text or value.
		/// </summary>
		public static String ATT_TYPE       = "TYPE";
		public static String ATT_OBJECT_NAME = "NAME";
		public static String ATT_VALUE      = "VALUE";

		System.Collections.Hashtable attributes = new System.Collections.Hashtable();

		//-------------------------------------------------------------------
		// constructor
		//-------------------------------------------------------------------

		public TagObject(String type) 
		{
			// Only TYPE is set; getValue then returns "".
			setAttribute(ATT_TYPE,type);
		}

		public TagObject(String type, String value) 
		{
			setAttribute(ATT_TYPE, type);
			setAttribute(ATT_VALUE, value);
		}

		//-------------------------------------------------------------------
		// set an attribute
		//-------------------------------------------------------------------

		public void setAttribute(String name, String value) 
		{	
			// A null value leaves the key absent, so getAttribute returns "". parseTags relies on
			// this, since delimiter tokens carry a null text and their objects get no VALUE.
			if (value==null) return;	
			// Hashtable.Add throws ArgumentException for a key already present, so a tag that
			// repeats an attribute name makes parseTags throw.
			attributes.Add(name,value);
		}

		//-------------------------------------------------------------------
		// get an attribute
		//-------------------------------------------------------------------

		public String getAttribute(String name) 
		{			
			// Because absent keys read as "", compareAtt treats a missing attribute like an empty
			// one.
			if (!attributes.ContainsKey(name)) return "";
			return (String)attributes[name];
		}

		public String getType() 
		{
			return getAttribute(ATT_TYPE);
		}

		public String getName() 
		{
			return getAttribute(ATT_OBJECT_NAME);
		}

		public String getValue() 
		{
			return getAttribute(ATT_VALUE);
		}

		//------------------------------------------------------------------------
		// compare attribute values, ignore case
		//------------------------------------------------------------------------

		public bool compareAtt(String attribute,String value)
		{
			// Both sides are lower-cased first, so a stored 'Black' matches 'BLACK'.
			return getAttribute(attribute).ToLower().Equals(value.ToLower());
		}
	}
	#endregion TagObject

	#region TagParser

	public class TagParser 
	{
		/// <summary>
		/// Token kinds written by tokenize and read by nextToken; tokenize always appends exactly
		/// one T_END as the last token.
		/// </summary>
		private const int T_TAG_DELIMITER=0;
		private const int T_STRING=1;
		private const int T_EQUALS=2;
		private const int T_LF=3;
		private const int T_CR=4;
		private const int T_BACKSPACE=5;
		private const int T_END=6;
        
		/// <summary>
		/// tokenize sizes both arrays to the input: every token takes at least one character,
		/// plus the final T_END.
		/// </summary>
		private int[] items = new int[100];        
		private String[] values = new String[100];

		/// <summary>
		/// counter is the number of tokens from tokenize; currentPos indexes the next token to
		/// read; currentItem and currentValue hold the token just read.
		/// </summary>
		private int counter = 0; 
		private int currentItem = 0; 
		private String currentValue; 
		private int currentPos = 0; 

		//-----------------------------------------------------------------------
		//parse an object 
		//-----------------------------------------------------------------------

		private void parseObject(TagObject obj) 
		{			
			// Called with the opening '@' already read; the first token must be the object name.
			nextToken(); //get object name
			if (currentItem!=T_STRING) 
			{
				reportError("Object name expected"); 
				return;
			}
			// The object name keeps its case, unlike attribute names.
			obj.setAttribute(TagObject.ATT_OBJECT_NAME,currentValue);	
			nextToken();
			// Runs until the closing '@' or the end of input, so an unclosed object simply ends at
			// T_END; stray tokens such as a lone '=' are skipped.
			while (currentItem!=T_END) 
			{
				switch (currentItem) 
				{
					case T_STRING: 
						parseAttribute(obj); 
						// A failed attribute may stop on the closing "@", which ends the object.
						if (currentItem!=T_TAG_DELIMITER) nextToken();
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
		//-----------------------------------------------------------------------
		//parse an attribute 
		//-----------------------------------------------------------------------

		private void parseAttribute(TagObject obj) 
		{
			// Attribute names are upper-cased and values keep their case, so value='BLACK' is
			// stored under the same key as ATT_VALUE.
			String name = currentValue.ToUpper();
			nextToken();
			// On a missing '=' or value the error is printed and the attribute is dropped; the
			// current token is left for parseObject to handle.
			if (currentItem!=T_EQUALS)
			{						
				reportError("Sign = expected after attribute name");
				return;
			}
			nextToken();			
			if (currentItem!=T_STRING) 
			{
				reportError("Value for attribute expected");
				return;
			}
			obj.setAttribute(name,currentValue);	
		}

		//-----------------------------------------------------------------------
		//report an error 
		//-----------------------------------------------------------------------

		private void reportError(String s) 
		{
			System.Console.WriteLine(s);
		}

		//-----------------------------------------------------------------------
		//get the next token
		//-----------------------------------------------------------------------

		private void nextToken() 
		{
			// Past the last token it keeps giving T_END with an empty value, so further reads stay
			// at the end.
			if (currentPos >= counter) 
			{
				currentValue = "";
				currentItem = T_END;				
			}
			else 
			{
				currentValue = values[currentPos];
				currentItem = items[currentPos ++];
			}
		}

		//-----------------------------------------------------------------------
		// parse tags and add 
		//-----------------------------------------------------------------------

		public TagObject[] parseTags(String tags) 
		{
			TagObject obj;
			// tokenize resets counter and the arrays; currentPos must be reset as well before the
			// first nextToken.
			tokenize(tags);
			Vector v = new Vector();
			currentPos = 0;
			nextToken();
			while (currentItem!=T_END) 
			{
				switch (currentItem) 
				{
					case T_TAG_DELIMITER:
						// currentValue is null for a delimiter token, so this object has only TYPE
						// OBJECT until parseObject adds NAME and attributes and consumes the
						// closing '@'. Example: "@COLOR value='BLACK'@Hi" yields an OBJECT with
						// NAME COLOR and VALUE BLACK, then a STRING "Hi".
						obj = new TagObject(TagObject.TAG_OBJECT,currentValue);
						v.addElement(obj);
						parseObject(obj);
						break;
							
					case T_STRING: 
						v.addElement(new TagObject(TagObject.TAG_STRING,currentValue));						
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
			TagObject[] l;
			l = new TagObject[v.size()];
			// Copies the collected objects into an array in input order.
			for (int i=0;i<l.GetLength(0);i++) l[i] = (TagObject)v.elementAt(i);
			
			return l;
		}
		//-----------------------------------------------------------------------
		// add current string		
		//-----------------------------------------------------------------------

		private void addItem(String text) 
		{
			// Empty runs produce no token, so adjacent separators such as '@@' or '= ' leave no
			// empty strings.
			if (text.Length > 0) 
			{		
				values[counter] = text;
				items[counter++] = T_STRING;
			}
		}
		//-----------------------------------------------------------------------
		// split the text into tokens
		//-----------------------------------------------------------------------

		private void tokenize(String s) 
		{
			// quoteFlag: inside '...' within an object; objectFlag: between an opening and a
			// closing '@'; isBackslash: the current character followed a backslash.
			bool quoteFlag=false;
			bool objectFlag=false;
			bool isBackslash=false;
			int loopCount=0;
			int nextCharPos=0;
			char c = ' ';
			char ESCAPE='\\';
			String currentString="";
			bool isEOS;
			bool increment=false;

			nextCharPos=0;

			counter = 0;	
			items = new int[s.Length + 1];
			values = new String[s.Length + 1];
			isEOS = (nextCharPos >= s.Length);
    
			while (!isEOS)
			{		    
				loopCount++;
				// Each pass consumes one character, or two for a backslash pair, so after 1000
				// passes the rest of the input is not tokenized.
				if (loopCount > 1000) break;

				isBackslash=false;
				isEOS = (nextCharPos >= s.Length);
				if (isEOS) break;
		    
				c = ' ';
				if (!isEOS) c = s[nextCharPos];
				increment=false;
		    
				// A backslash makes the next character the current one; a backslash as the last
				// character is read as a space and ends the scan, closing any open quote.
				if (c == ESCAPE)		    
				{
					if (nextCharPos + 1 < s.Length)
					{
						nextCharPos ++;
						c = s[nextCharPos];
						isBackslash=true;
					}
					else
					{
						c = ' ';
						isEOS = true;
					}
				}
		    
				// Inside quotes every character is literal except an unescaped quote, which emits
				// the collected text as one STRING even when empty, so value='' still gives a
				// value.
				if (quoteFlag)			    
				{
					if ((!isEOS) && (c != '\'' || isBackslash))
			    
						currentString = currentString + c;
			    
					if (( c == '\'' && !isBackslash) || isEOS)
					{
						quoteFlag = false;
						values[counter] = currentString;
						items[counter++] = T_STRING;
						currentString = "";
					}
			    
					increment = true;
				}
		    
				else if (objectFlag)
				{
					// Within an object '@' closes it, '=' and spaces separate, and a quote starts
					// a quoted value; a backslash here only passes the next character to these
					// same tests.
					if (c == '@')
					{
						addItem(currentString);
						currentString="";
						items[counter++] = T_TAG_DELIMITER;   
						increment = true;
						objectFlag=false;
					}
					else if (c == '=')
					{
						addItem(currentString);
						currentString="";
						items[counter++] = T_EQUALS;
			    
						increment = true;
					}
					else if (c== '\'')
					{
						addItem(currentString);
						currentString="";
						quoteFlag=true;
						increment = true;
					}
					else if (c==' ')
					{
						addItem(currentString);
						currentString="";
						increment=true;
					}
					else
					{
						currentString = currentString + c;
						increment = true;
					}
				}
		    
				else
				{
					// In plain text an unescaped '@' opens an object, \n, \b and \r become LF,
					// BACKSPACE and CR tokens, and any other escaped character, such as \@, is
					// kept literally.
					if (c== '@' && !isBackslash)
					{
						addItem(currentString);
						currentString="";
						items[counter++] = T_TAG_DELIMITER; 
						objectFlag=true;
						increment = true;
					}
					else if (isBackslash && c== 'n')
					{
						addItem(currentString);
						currentString="";
						items[counter++] = T_LF; //CR/LF
						increment = true;
					}
					else if (isBackslash && c== 'b')
					{
						addItem(currentString);
						currentString="";
						items[counter++] = T_BACKSPACE;
						increment = true;
					}
					else if (isBackslash && c== 'r')
					{
						addItem(currentString);
						currentString="";
						items[counter++] = T_CR;
						increment = true;
					}
					else
					{
						currentString = currentString + c;
						increment = true;
					}
				}		    
				if (increment)
				{
					nextCharPos++;
					c = ' ';                
				}
		    
				if (isEOS) break;
			}
			// Trailing text is flushed, then T_END ends the list. Example: "@COLOR
			// value='BLACK'@Hi" gives DELIMITER, COLOR, value, EQUALS, BLACK, DELIMITER, Hi, END.
			addItem(currentString);
			items[counter++] = T_END;
		}
	}
	#endregion TagParser
}
