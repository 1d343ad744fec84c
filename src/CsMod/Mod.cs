/*
 * Keeps a module's settings as string pairs in m_dicBak and stores them in an XML file
 * app\<Name>.xml under the application base directory. The "Name" entry picks the file, so
 * initSetting sets it before calling load, and save and load both read it. Because exit clears the
 * whole dictionary, that entry is gone afterwards and initSetting must run again before saving or
 * loading. save rewrites the whole file from the dictionary, while load merges the file's entries
 * over whatever is already held.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Xml;


namespace CsMod
{
	public	class Mod
	{
		public		int					m_nStat			= 7;

		public		ConcurrentDictionary<String, String>
										m_dicBak		= new ConcurrentDictionary<string, string>();

		public		Dictionary<int, String>			m_dicResp = new Dictionary<int, string>();
		public Mod()
		{
			// for saving m_dicBak for each device
			m_dicBak["Name"]	= "Module";
		}	// Mod

		/// <summary>
		/// The base version does nothing and returns nValInv (-1).
		/// </summary>
		public virtual int init()
		{
			return ConstDef.nValInv;
		}	// init

		public bool initSetting(String sName)
		{
			m_dicBak["Name"]	= sName;
			// load returns false when there is no file yet, but that result is ignored here. A
			// first run therefore keeps only the name and still reports true.
			load();

			return true;
		}	// initSetting

		public virtual void exit()
		{
			m_dicBak.Clear();
		}	// exit

		public virtual bool save()
		{
			String	sFile	= String.Format("app\\{0}.xml"
										, m_dicBak["Name"]);
			sFile	= Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sFile);

			XmlElement	xmlElem;
			XmlDocument	doc = new XmlDocument();

			XmlDeclaration xmldecl;
			xmldecl = doc.CreateXmlDeclaration("1.0", "utf-8", null);
			doc.InsertBefore(xmldecl, doc.DocumentElement);

			XmlElement	hRoot = doc.CreateElement(ConstDef.sRoot);
			doc.AppendChild(hRoot);

			// Each pair becomes one var element, with the key in the key attribute and the value
			// as its text; load reads the same shape back.
			foreach(var item in m_dicBak)
			{
				// save
				xmlElem				= doc.CreateElement(ConstDef.sVar);
				xmlElem.SetAttribute(ConstDef.sKey, item.Key);
				xmlElem.InnerText	= item.Value;

				hRoot.AppendChild(xmlElem);
			}	// foreach

			doc.Save(sFile);

			return true;
		}	// save

		public virtual bool load()
		{
			String		sFile	= String.Format("app\\{0}.xml"
										, m_dicBak["Name"]);
			sFile	= Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sFile);

			// A missing file is not an error: the entries already held stay as they are and the
			// method returns false.
			if (!File.Exists(sFile)) {
                return false;
            }

			XmlDocument		doc	= new XmlDocument();

			String			sKey;
			String			sInfo;

			// Load from XML
			doc.Load(sFile);
			XmlNode hRoot	= doc.SelectSingleNode(ConstDef.sRoot);

			XmlNode		ePt;
			XmlNodeList	eList	= doc.SelectSingleNode(ConstDef.sRoot).ChildNodes;

			for (int nI = 0; nI < eList.Count; nI++) {
				ePt		= eList[nI];

				sKey	= ePt.Attributes["key"].Value;	// Picked
				sInfo	= ePt.InnerText;				// Picked

				// Keys from the file overwrite or add entries. Keys held in memory but missing
				// from the file are kept.
				m_dicBak[sKey]	= sInfo;
			}

			return true;
		}	// load
	}	// Mod
}	// CsMod
