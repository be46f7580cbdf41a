using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.MessagingLayer;

namespace Com.Sydevan.GET.ClientApp.Windows
{
	/// <summary>
	/// The basket: a side window keeping the entities the user puts aside (tasks ToBasket and RemoveFromBasket).
	/// Its content is an EntityPool; every change is saved to its pool file (basket.bsk in the configuration folder,
	/// or the file it was loaded from with keepFile), so the basket is restored at the next start.
	/// </summary>
	public class BasketWindow : GETWindow
	{
		#region Fields
		private readonly EntityPool _pool = new EntityPool();
		private readonly BOTableControl _table;
		private string _poolFile;
		#endregion

		public BasketWindow()
		{
			Name = "BasketWindow";
			Text = "m_Basket";
			Icon = GETWindow.FromBitmap(GeneralResources.cmgt_opened);
			HideOnClose = true;

			_table = new BOTableControl();
			_table.Dock = DockStyle.Fill;
			_table.Buttons = BOTableControlButtons.None;
			_table.InBasket = true;
			_table.SelectionChanged += TableSelectionChanged;
			_table.ElementsDoubleClicked += TableElementsDoubleClicked;
			Controls.Add(_table);

			Translate();
		}

		#region Accessors
		/// <summary>The entities in the basket.</summary>
		public BOEntityList Entities
		{
			get { return _pool.Entities; }
		}

		/// <summary>The file the basket saves itself to after each change (null when it is not kept).</summary>
		public string PoolFile
		{
			get { return _poolFile; }
		}
		#endregion

		#region Basket content
		/// <summary>
		/// Adds the entities that are not in the basket yet.
		/// </summary>
		/// <returns>The number of entities actually added</returns>
		public int AddManyEntities(IEnumerable<BOEntity> entities)
		{
			int added = _pool.Append(entities);
			if (added > 0)
				ContentChanged();
			return added;
		}

		/// <summary>
		/// Removes the given entities from the basket.
		/// </summary>
		public void RemoveEntities(IEnumerable<BOEntity> entities)
		{
			bool removed = false;
			foreach (BOEntity entity in entities.ToList())
				removed |= _pool.Remove(entity);
			if (removed)
				ContentChanged();
		}

		/// <summary>
		/// Empties the shown basket (at sign-out); the pool file is left as it is, for the next session.
		/// </summary>
		public void Clear()
		{
			_pool.Clear();
			_table.Clear();
		}

		/// <summary>
		/// Loads a pool file into the basket and loads the entities' default columns from the server.
		/// </summary>
		/// <param name="fileName">The pool file</param>
		/// <param name="keepFile">Whether the basket saves every later change to this file</param>
		/// <param name="append">Whether the file's entities are added to the basket's (otherwise they replace them)</param>
		/// <returns>Whether the file could be read</returns>
		public bool LoadPool(string fileName, bool keepFile, bool append)
		{
			EntityPool loaded = new EntityPool();
			if (!loaded.LoadFromFile(fileName))
			{
				TraceLog.Append(Severity.ERROR, "Failed to load the basket from {0}: {1}", fileName, loaded.LastError);
				return false;
			}
			if (keepFile)
				_poolFile = fileName;
			if (!append)
				_pool.Clear();
			_pool.Append(loaded.Entities);
			LoadProperties(loaded.Entities);
			ContentChanged();
			return true;
		}

		/// <summary>
		/// The entities read from a pool file hold only their type and id: their default columns are loaded,
		/// one request per entity type.
		/// </summary>
		private static void LoadProperties(BOEntityList entities)
		{
			if (!Messaging.UserConnected || entities.Count == 0)
				return;
			foreach (IGrouping<string, BOEntity> group in entities.Cast<BOEntity>().GroupBy(e => e.Type.Name))
			{
				BOList list = new BOList(group.Cast<BO>());
				MessagingError error = Messaging.LoadBOs(list, UserSettings.DefaultColumnsFor(group.Key).Values);
				if (error != null && error.Status != BusinessLayer.Communication.ResponseStatus.OK)
					TraceLog.Append(Severity.Warning, "Failed to load the basket's {0} entities: {1}", group.Key, error.Status);
			}
		}

		/// <summary>
		/// Shows the new content and saves it: to the pool file it was loaded from, else to basket.bsk in the
		/// configuration folder (the file the frame restores at start-up) when that folder is a local one.
		/// </summary>
		private void ContentChanged()
		{
			_table.Clear();
			if (_pool.Count > 0)
				_table.Add(_pool.ToBOList(), true);
			if (_poolFile == null && Directory.Exists(ClientSettings.ConfigurationPath))
				_poolFile = Path.Combine(ClientSettings.ConfigurationPath, "basket.bsk");
			if (_poolFile != null && !_pool.SaveToFile(_poolFile, false))
				TraceLog.Append(Severity.ERROR, "Failed to save the basket to {0}: {1}", _poolFile, _pool.LastError);
		}
		#endregion

		#region Table events
		private void TableSelectionChanged(object sender, EventArgs e)
		{
			BOEntityList selected = new BOEntityList();
			foreach (BO bo in _table.Selection)
				if (bo is BOEntity)
					selected.Add((BOEntity)bo);
			if (selected.Count > 0)
				RaiseEntitiesSelectedEvent(selected);
			else
				RaiseNoEntitySelectedEvent();
		}

		private void TableElementsDoubleClicked(object sender, BOEventArgs e)
		{
			RunDoubleClickTask(new BOList(e.Content));
		}
		#endregion
	}
}
