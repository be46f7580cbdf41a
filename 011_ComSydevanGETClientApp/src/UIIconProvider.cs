/*
 * Builds a shared icon list from an XML definition whose Icon elements each give a key, an image
 * name and an optional embed flag. Embedded images come from the GeneralResources resource
 * manager, and the others come from PNG files in the configured icons directory. LoadIcons creates
 * the list, so it must run before GetImage or ImageList are used, and each call replaces the
 * previous list. Separate helpers load folders of images into new lists without touching the
 * shared one.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Com.Sydevan.GET.Exceptions;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;


using Com.Sydevan.GET.ClientComponents;
using System.IO;
using System.Drawing;
using System.Resources;
using System.Web.Services.Protocols;
#endregion

namespace Com.Sydevan.GET.ClientApp
{
	public static class UIIconProvider
	{
		private static ImageList _imgList;

		public static void LoadIcons(string fileName)
		{
			_imgList = new ImageList();
			// If the file is missing, the list is left empty rather than null, so GetImage then
			// returns null for every key.
			if (!File.Exists(fileName))
				return;

			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(fileName);
			string key, name;
			bool embed;
			Image img;
			XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
			string path = "/FlowDefinition/Icons/Icon";
			// When the root element has a namespace, the XPath needs a prefix bound to it, or
			// SelectNodes finds no nodes.
			if (!string.IsNullOrEmpty(doc.DocumentElement.NamespaceURI))
			{
				nsmgr.AddNamespace("mp", doc.DocumentElement.NamespaceURI);
				path = "/mp:FlowDefinition/mp:Icons/mp:Icon";
			}

			foreach (XmlNode n in doc.SelectNodes(path, nsmgr))
			{
				if (n.NodeType == XmlNodeType.Element)
				{
					key = n.Attributes["key"].Value;
					name = n.Attributes["name"].Value;
					// A missing embed attribute means the image comes from resources.
					if (n.Attributes["embed"] != null)
						embed = bool.Parse(n.Attributes["embed"].Value);
					else
						embed = true;
					if (embed)
						img = GetImageFromResources(name);
					else
						img = GetImageFromFile(name);

					// Images that cannot be found are skipped.
					if (img != null)
						_imgList.Images.Add(key, img);
				}
			}
		}

		private static Image GetImageFromResources(string imgName)
		{
			ResourceManager rm = new ResourceManager(typeof(GeneralResources));
			if (rm == null)
				throw new UserInterfaceException("Cannot find icon in resource file");
			object obj = rm.GetObject(imgName);
			if (obj is Image)
				return (Image)obj;

			return null;
		}

		private static Image GetImageFromFile(string imgName)
		{
			string dir = ClientSettings.IconsDirectory;
			if (Directory.Exists(dir))
			{
				string iconFile = Path.Combine(dir, imgName + ".png");
				if (File.Exists(iconFile))
					return Image.FromFile(iconFile);
				else
					return null;
			}
			else
				return null;
		}

		public static Image GetImage(string key)
		{
			if (_imgList.Images.ContainsKey(key))
				return _imgList.Images[key];
			else
				return null;
		}

		public static ImageList ImageList
		{
			get { return _imgList; }
		}

		//REGION Load of custom image LIBs

		public static ImageList LoadImageList(string path, string mask)
		{
			ImageList lst = new ImageList();
			foreach (string png in Directory.GetFiles(path, mask))
			{
				// The key is the lowercased file name without its extension, so "Save.png" gives
				// "save".
				string key = Path.GetFileNameWithoutExtension(png).ToLower();
				Image img = Image.FromFile(png);	
				lst.Images.Add(key,img);
			}
			return lst;
		}


		public static Dictionary<string,ImageList> LoadImageLibs(string path,string mask="*.png")
		{
			//enumerate all libs:
			Dictionary<string, ImageList> libs = new Dictionary<string, ImageList>();
			
			// Each subfolder becomes one library keyed by its lowercased name, and files directly
			// under path are ignored.
			foreach (string s in Directory.GetDirectories(path))
			{
				string key = Path.GetFileName(s).ToLower();
				ImageList lst = LoadImageList(s,mask);
				libs.Add(key,lst);
			}

			// Returns null, not an empty dictionary, when there are no subfolders.
			if (libs.Count == 0) return null;

			return libs;

		
		}
		 
	}
}
