/*
 * Converts objects to and from XML text held in strings or files, using XmlSerializer. Every
 * serialize overload, and each deserialize overload that takes extra types, gets its serializer
 * from one shared cache guarded by a lock. The deserialize overloads without extra types build a
 * new serializer on each call. Every reader and writer is closed in a finally block, so the string
 * or file is released even when the conversion throws. Serialization uses the object's runtime
 * type, so reading the text back needs that same type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Quadarix.Shared.XML.CF
{
	public static class XMLUtils
	{
		// A serializer made with extra types loads a new assembly each time, so one is kept per set of types.
		private static readonly Dictionary<string, XmlSerializer> serializers = new Dictionary<string, XmlSerializer>();

		/// <summary>
		/// The cache key is the object type's assembly-qualified name, then "|" and each extra
		/// type's name in order. So [A,B] and [B,A] get separate serializers, and a null array gets
		/// the same key as an empty one.
		/// </summary>
		private static XmlSerializer GetSerializer( Type objType, Type[] extraTypes )
		{
			string key = objType.AssemblyQualifiedName;
			foreach ( Type extraType in extraTypes ?? Type.EmptyTypes )
				key += "|" + extraType.AssemblyQualifiedName;
			// The lookup and the insert happen under one lock, so two threads cannot add the same
			// key at once. Dictionary is not safe for concurrent writes.
			lock ( serializers )
			{
				XmlSerializer serializer;
				if ( !serializers.TryGetValue( key, out serializer ) )
				{
					serializer = new XmlSerializer( objType, extraTypes );
					serializers.Add( key, serializer );
				}
				return serializer;
			}
		}

		public static object DeserializeXmlFromString( string xml, Type objType, Type[] extraTypes )
		{
			XmlSerializer serializer = GetSerializer( objType, extraTypes );
			StringReader reader = new StringReader( xml );
			try
			{
				return serializer.Deserialize( reader );
			}
			finally
			{
				reader.Close();
			}
		}

		public static object DeserializeXmlFromString( string xml, Type objType )
		{
			XmlSerializer serializer = new XmlSerializer( objType );
			StringReader reader = new StringReader( xml );
			try
			{
				return serializer.Deserialize( reader );
			}
			finally
			{
				reader.Close();
			}
		}

		public static string SerializeXMLToString( object obj )
		{
			return SerializeXMLToString( obj, Type.EmptyTypes );
		}

		public static string SerializeXMLToString( object obj, Type[] extraTypes )
		{
			// The serializer comes from the runtime type, so a null obj throws here before any
			// writer is made.
			XmlSerializer serializer = GetSerializer( obj.GetType(), extraTypes );
			StringWriter writer = new StringWriter();
                        try
                        {
			serializer.Serialize( writer, obj );
			writer.Flush();

			return writer.ToString();
                        }
                        finally
                        {
                                writer.Close();
                        }
		}

		public static object DeserializeXmlFromFile( string fileName, Type objType, Type[] extraTypes )
		{
			XmlSerializer serializer = GetSerializer( objType, extraTypes );

			System.IO.TextReader reader = new StreamReader( fileName );
			try
			{
				return serializer.Deserialize( reader );
			}
			finally
			{
				reader.Close();
			}
		}

		public static object DeserializeXmlFromFile( string fileName, Type objType )
		{
			XmlSerializer serializer = new XmlSerializer( objType );

			System.IO.TextReader reader = new StreamReader( fileName );
			try
			{
				return serializer.Deserialize( reader );
			}
			finally
			{
				reader.Close();
			}
		}
		public static void SerializeXMLToFile( string fileName, object obj )
		{
			SerializeXMLToFile( fileName, obj, Type.EmptyTypes );
		}

		public static void SerializeXMLToFile( string fileName, object obj, Type[] extraTypes )
		{
			XmlSerializer serializer = GetSerializer( obj.GetType(), extraTypes );

			// StreamWriter creates the file, or replaces what an existing file already holds.
			System.IO.TextWriter writer = new StreamWriter( fileName );
			try
			{
				serializer.Serialize( writer, obj );
			}
			finally
			{
				writer.Close();
			}
		}
	}
}
