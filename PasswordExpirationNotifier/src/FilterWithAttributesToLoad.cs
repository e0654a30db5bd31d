/*
 * Keeps the report columns chosen for each search filter in an XML file next to the executable.
 * The singleton field's initializer loads that file once, on first use of the class, into a shared
 * static element. Both methods work on that element in memory, and only the setter writes it back
 * to disk.
 */
namespace PasswordExpirationNotifier
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Reflection;

	using System.Xml.Linq;

	using ElreVan.Utilities;

	public class FilterWithAttributesToLoad
	{
		private static readonly FilterWithAttributesToLoad instance = new FilterWithAttributesToLoad();
		private static XElement settingXElement;
		private static string settingsXMLPath = null;

		public static string SettingsXMLPath
		{
			get
			{
				Tracer.LogEntrace();
				if (settingsXMLPath == null)
					settingsXMLPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Global.FilterSettingsXMLFilename);
				Tracer.LogExit(settingsXMLPath);
				return settingsXMLPath;
			}
		}

		/// <summary>
		/// An explicit static constructor makes the field initializers run on first access to the
		/// class, so the file is loaded before either method reads settingXElement.
		/// </summary>
		static FilterWithAttributesToLoad()
		{
		}

		private FilterWithAttributesToLoad()
		{
			Tracer.LogEntrace();
			if (File.Exists(SettingsXMLPath))
				settingXElement = XElement.Load(SettingsXMLPath);
			Tracer.LogExit();
		}

		/// <summary>
		/// Takes the first FilterCols entry whose filter attribute equals the argument exactly and
		/// splits its selectedCols value at each comma, so "Name,Mail" gives two items. With no
		/// file or no match it returns an empty list.
		/// </summary>
		public static List<string> GetSelectedFilterColumns(string filter)
		{
			Tracer.LogEntrace(filter);
			List<string> selectedColumns = new List<string>();
			if (settingXElement != null)
			{
				foreach (XElement filterCols in settingXElement.Elements())
				{
						XAttribute filterAttribute = filterCols.Attribute("filter");
						if (filterAttribute.Value == filter)
						{
							XAttribute selectedColsAttribute = filterCols.Attribute("selectedCols");
							string selectedCols = selectedColsAttribute.Value;
							selectedColumns = selectedCols.Split(new char[]
							{
								','
							}).ToList<string>();
							break;
						}
					}
				}
			Tracer.LogExit(selectedColumns.Count);
			return selectedColumns;
		}

		/// <summary>
		/// Replaces the entry for this filter instead of adding a second one, then rewrites the
		/// whole document.
		/// </summary>
		public static void SetSelectedFilterColumns(string filter, List<string> selectedCols)
		{
			Tracer.LogEntrace(filter, selectedCols.Count);
			XElement root = null;
			if (settingXElement != null)
			{
				root = settingXElement;
			}
			else
			{
				root = new XElement("LastAccessedFields");
				settingXElement = root;
			}
			foreach (XElement filterCols in root.Elements())
			{
				XAttribute filterAttribute = filterCols.Attribute("filter");
				if (filterAttribute.Value == filter)
				{
					filterCols.Remove();
					// Stopping right after Remove means the loop never keeps enumerating a
					// collection it has just changed.
					break;
				}
			}
			XElement newFilterCols = new XElement("FilterCols", new object[]
			{
				new XAttribute("filter", filter),
				new XAttribute("selectedCols", string.Join(",", selectedCols.ToArray()))
			});
			settingXElement.Add(newFilterCols);
			root.Save(SettingsXMLPath);
			Tracer.LogExit();
		}
	}
}
