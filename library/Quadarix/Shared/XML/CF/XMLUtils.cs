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

		private static XmlSerializer GetSerializer( Type objType, Type[] extraTypes )
		{
			string key = objType.AssemblyQualifiedName;
			foreach ( Type extraType in extraTypes ?? Type.EmptyTypes )
				key += "|" + extraType.AssemblyQualifiedName;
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
			System.Xml.Serialization.XmlSerializer objSerializer = GetSerializer( objType, extraTypes );
			StringReader srFhir = new StringReader( xml );
			try
			{
				object objReturn = objSerializer.Deserialize( srFhir );
				return objReturn;
			}
			finally
			{
				srFhir.Close();
			}
		}

		public static object DeserializeXmlFromString( string xml, Type objType )
		{
			System.Xml.Serialization.XmlSerializer objSerializer = new System.Xml.Serialization.XmlSerializer( objType );
			StringReader srFhir = new StringReader( xml );
			try
			{
				object objReturn = objSerializer.Deserialize( srFhir );
				return objReturn;
			}
			finally
			{
				srFhir.Close();
			}
		}

		public static string SerializeXMLToString( object obj )
		{
			return SerializeXMLToString( obj, new Type[0] );
		}

		public static string SerializeXMLToString( object obj, Type[] extraTypes )
		{
			System.Xml.Serialization.XmlSerializer objserializer = GetSerializer( obj.GetType(), extraTypes );
			StringWriter writer = new StringWriter();
                        try
                        {
			objserializer.Serialize( writer, obj );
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
			XmlSerializer animalSerializer = GetSerializer( objType, extraTypes );

			System.IO.TextReader Tr = new StreamReader( fileName );
			try
			{
				object objReturn = animalSerializer.Deserialize( Tr );
				return objReturn;
			}
			finally
			{
				Tr.Close();
			}
		}

		public static object DeserializeXmlFromFile( string fileName, Type objType )
		{
			XmlSerializer animalSerializer = new XmlSerializer( objType );

			System.IO.TextReader Tr = new StreamReader( fileName );
			try
			{
				object objReturn = animalSerializer.Deserialize( Tr );
				return objReturn;
			}
			finally
			{
				Tr.Close();
			}
		}
		public static void SerializeXMLToFile( string fileName, object obj )
		{
			SerializeXMLToFile( fileName, obj, new Type[0] );
		}

		public static void SerializeXMLToFile( string fileName, object obj, Type[] extraTypes )
		{
			XmlSerializer animalSerializer = GetSerializer( obj.GetType(), extraTypes );

			System.IO.TextWriter Tw = new StreamWriter( fileName );
			try
			{
				animalSerializer.Serialize( Tw, obj );
			}
			finally
			{
				Tw.Close();
			}
		}
	}
}
