using System;
using System.Collections;

namespace SELTANIA.RChart.Tags
{
	/**
	 * this class represents an object to be used in a tagged label
	 */
	public class TagObject
	{
		
		// types
		
		public static String TAG_OBJECT = "OBJECT";
		public static String TAG_STRING = "STRING";
		public static String TAG_BACKSPACE = "BACK";
		public static String TAG_CR = "CR";
		public static String TAG_LF = "LF";
		
		// object names

		public static String OBJ_IMAGE = "IMAGE";
		public static String OBJ_COLOR = "COLOR";
		public static String OBJ_FONT = "FONT";
		public static String OBJ_BACKGROUND = "BACKGROUND";
		public static String OBJ_BORDER = "BORDER";
		public static String OBJ_ROTATION = "ROTATION";
		public static String OBJ_POSITION = "POSITION";
		public static String OBJ_CLICKINFO = "CLICKINFO";
		public static String OBJ_ALIGN = "ALIGN";
		public static String OBJ_NAME = "NAME";
		public static String OBJ_SIZE = "SIZE";
		public static String OBJ_ANCHOR = "ANCHOR";
		public static String OBJ_TIP = "TIP";
		public static String OBJ_MARGIN = "MARGIN";
		

		// static attributes

		public static String ATT_TYPE = "TYPE";
		public static String ATT_OBJECT_NAME = "NAME";
		public static String ATT_VALUE = "VALUE";

		private Hashtable attributes = new Hashtable();
		
		public TagObject(String type)
		{
			setAttribute(ATT_TYPE, type);
		}
		public TagObject(String type, String value)
		{
			setAttribute(ATT_TYPE, type);
			setAttribute(ATT_VALUE, value);
		}
		
		/**
		 * set a certain attribute for this object
		 */
		public void setAttribute(String name, String value)
		{
			// Null values are ignored, so getAttribute later returns "" rather than null.
			if (value == null)
				return;
			// Hashtable.Add throws on a duplicate key, so setting the same attribute twice, such
			// as a repeated tag attribute or a NAME attribute after the object name, raises
			// ArgumentException.
			attributes.Add(name, value);
		}

		/**
		 * returns the specified attribute for this object
		 */
		public String getAttribute(String name)
		{
			// Absent attributes read as "", so callers need no null checks.
			if (!attributes.ContainsKey(name))
				return "";
			return (String)attributes[name];
		}

		/**
		 * returns the type of the object
		 */
		public String getType()
		{
			return getAttribute(ATT_TYPE);
		}

		/**
		 * returns the name of the object
		 */
		public String getName() 
		{
			return getAttribute(ATT_OBJECT_NAME);
		}
		
		/**
		 * returns the value of the object
		 */
		public String getValue()
		{
			return getAttribute(ATT_VALUE);
		}

		/**
		 * compares the attribute of the object to the given value, ignoring case differences
		 */
		public bool compareAtt(String attribute, String value)
		{
			// value must not be null, or ToLower throws.
			return getAttribute(attribute).ToLower().Equals(value.ToLower());
		}
	}
}
