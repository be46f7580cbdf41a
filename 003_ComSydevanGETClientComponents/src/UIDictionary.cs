/*
 * Binds the shared translation dictionary to this type: Initialize passes the given XML file and a
 * country-list file pattern to the base, and Instance reads the base singleton back.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Web;
using System.Windows.Forms;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ConfigurationLayer;

namespace Com.Sydevan.GET.ClientComponents
{
	public sealed class UIDictionary: TranslationDictionary
	{
		public static void Initialize(string xmlFileName)
		{
			Initialize(typeof(UIDictionary), "GET Dictionary", xmlFileName, System.IO.Path.Combine(ClientSettings.UIFilesDirectory, "iso_3166-1_list_*.xml"));
		}
		
		public static UIDictionary Instance
		{
			get
			{
				// The as cast yields null when the singleton is of another type.
				return TranslationDictionary.Instance as UIDictionary;
			}
		}

		public override string ToString()
		{
			return base.ToString();
		}
	}
}
