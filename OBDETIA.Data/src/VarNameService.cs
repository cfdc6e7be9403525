using System;
using System.Collections.Generic;
using System.Data;
using MySqlConnector;
using OBDETIA.Contracts;
using SellaVia.Common;
using IViewController = OBDETIA.Contracts.IViewController;

namespace OBDETIA.Data
{
	/// <summary>
	/// Keeps one name-and-index entry per variable property, loaded from the database for the
	/// current design code, and tells attached listeners whenever an entry is added or its values
	/// change.
	/// </summary>
	public class VarNameService : IVarNameService , IView, IDisposable
	{
		#region Private Data Members

		//IDataBaseService
		IDataBaseService m_dbService = null;
		IViewController m_viewController = null;
		IDesignCodeService m_designCodeService = null;
		IPosition m_position = null;

		/// <summary>
		/// Property IDs are read once by init, and each reload queries every one of them again.
		/// </summary>
		List<string> m_valueList = null;

		/// <summary>
		/// Keyed by the VarProperty column of the first result row, not necessarily by the ID that
		/// was queried.
		/// </summary>
		Dictionary<string, IVarNameWrapper> m_varNameDictionary;

		#endregion

		#region IService Members

		public string Name
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return GetType().FullName; }
		}

		#endregion

		#region Private Methods and Data

		private delegate void VarNameChangedEventHandler(object sender, string propertyName);

		private event VarNameChangedEventHandler VarNameChangedEvent;

		#endregion

		#region Construction and Destructions

		public VarNameService()
		{
		}

		private bool disposedValue = false; // 偵測多餘的呼叫

		/// <summary>
		/// Clearing ViewController through its setter detaches this view from the controller, so
		/// model changes no longer trigger reloads after disposal.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
					ViewController = null;
					DesignCodeService = null;
					DataBaseService = null;
				}

				disposedValue = true;
			}
		}

		public void Dispose()
		{
			// 請勿變更這個程式碼。請將清除程式碼放入上方的 Dispose(bool dispose) 中。
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		#region IApplicationServiceListener Members

		public void OnApplicationServiceLoadFinished(IApplicationService sender)
		{
			// The services are resolved first because init, called at the end, reads through the
			// database service. Assigning the controller also registers this view for model
			// changes.
			ViewController = sender.GetService<IViewController>();
			DataBaseService = sender.GetService<IDataBaseService>() ;
			DesignCodeService = sender.GetService<IDesignCodeService>();

			// Every reload reads its design code from this position, so reloads depend on the
			// controller's model being an IPosition.
			m_position = ViewController.Model as IPosition;

			m_varNameDictionary = new Dictionary<string, IVarNameWrapper>();

			m_valueList = new List<string>();

			init();
		}

		#endregion

		#region IController Members

		/// <summary>
		/// The setter detaches from the old controller before attaching to the new one, so the view
		/// is never registered with two controllers at once. Assigning null only detaches.
		/// </summary>
		private IViewController ViewController
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_viewController; }
			set
			{
				if (ViewController != null)
					ViewController.Detach(this);

				m_viewController = value;

				if (ViewController != null)
					ViewController.Attach(this);
			}
		}

		#endregion
		#region Private Properties
		private IDesignCodeService DesignCodeService
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_designCodeService; }
			set { m_designCodeService = value; }
		}

		private IDataBaseService DataBaseService
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_dbService; }
			set { m_dbService = value; }
		}
		#endregion
		/// <summary>
		/// Reloads only when the whole model or its design code changes. Passing false lets
		/// existing entries be updated in place instead of created again.
		/// </summary>
		void IView.ModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case ("IModel"):
				case ("Common.DesignCode"):
					loadByFallBack(false);
					break;
			}
		}

		#region IVarNameService Members
		
		/// <summary>
		/// Each call adds another handler, so attaching the same client twice delivers every
		/// notification twice. A null client is ignored and returns false.
		/// </summary>
		public bool attach(IVarNameServiceListener client)
		{
			if (client != null)
			{
				VarNameChangedEvent += new VarNameChangedEventHandler(client.OnVarNameChanged);
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Removal works because delegates to the same method on the same target compare equal. A
		/// client that was never attached is skipped silently, and the call still returns true.
		/// </summary>
		public bool detach(IVarNameServiceListener client)
		{
			if (client != null)
			{
				VarNameChangedEvent -= new VarNameChangedEventHandler(client.OnVarNameChanged);
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Null or empty names give the shared EMPTY wrapper, while unknown names give null. For
		/// example, "" returns EMPTY, and "X" that was never loaded returns null.
		/// </summary>
		public IVarNameWrapper this[string propertyName]
		{
			get
			{
				if (propertyName != null && m_varNameDictionary.ContainsKey(propertyName))
				{
					return m_varNameDictionary[propertyName];
				}
				else if (string.IsNullOrEmpty(propertyName))
				{
					return VarNameWrapper.EMPTY;
				}
				return null;
			}
		}
		
		#endregion

		#region PrivateMethods

		/// <summary>
		/// Collects the ID of every enum row, then loads each ID with init set so that entries are
		/// created.
		/// </summary>
		private void init()
		{
			DataTable variableSource = loadVars();
			foreach (DataRow row in variableSource.Rows)
			{
				m_valueList.Add(row["ID"].ToString());
			}
			loadByFallBack(true);
		}

		/// <summary>
		/// For each ID, this first queries rows for the current design code. If that returns an
		/// empty table, it retries with the default design code. A null table skips both the retry
		/// and the entry.
		/// </summary>
		private void loadByFallBack(bool init)
		{
			foreach (string value in m_valueList)
			{
				DataTable bufferTable = loadBy(value, m_position.Common.DesignCode);
				if ((bufferTable != null) && (bufferTable.Rows.Count <= 0))
				{
					bufferTable = loadBy(value);
				}
				setEntry(ref bufferTable, ref init);
			}
		}

		private DataTable loadVars()
		{
			MySqlCommand cmd = new MySqlCommand("QueryVarEnums");
			cmd.CommandType = CommandType.StoredProcedure;
			return m_dbService.readDataTable(cmd, "TAB_VALUEVARENUM");
		}

		private DataTable loadBy(string propertyName, EDesignCode designCode)
		{
			MySqlCommand cmd = createVarNameQuery(propertyName, designCode);
			return m_dbService.readDataTable(cmd, "TAB_VARNAMES");
		}

		private DataTable loadBy(string propertyName)
		{
			// default(EDesignCode) is the enum's zero value, sent as the fallback design code.
			MySqlCommand cmd = createVarNameQuery(propertyName, default(EDesignCode));
			return m_dbService.readDataTable(cmd, "TAB_VARNAMES");
		}

		protected MySqlCommand createVarNameQuery(string propertyName, EDesignCode designCode)
		{
			MySqlCommand cmd = new MySqlCommand("QueryVarNameByName");
			cmd.CommandType = CommandType.StoredProcedure;
			// MySqlConnector binds stored procedure parameters by name, so the names are the
			// procedure's parameter names.
			MySqlParameter propertyNameParam = new MySqlParameter("@PropertyName", MySqlDbType.VarChar);
			propertyNameParam.Value = propertyName;
			cmd.Parameters.Add(propertyNameParam);
			MySqlParameter designCodeParam = new MySqlParameter ("@DesignCode", MySqlDbType.Int32 );
			designCodeParam.Value = designCode;
			cmd.Parameters.Add(designCodeParam);
			return cmd;
		}

		/// <summary>
		/// Only the first row is used and any further rows are ignored. When init is true, the
		/// create-and-add branch is taken whatever the dictionary holds. Otherwise the existing
		/// wrapper is updated in place, so holders of it see the new values. An event fires only
		/// when the name or index actually differs.
		/// </summary>
		private void setEntry(ref DataTable table, ref bool init)
		{
			if ((table != null) && (table.Rows.Count > 0))
			{
				DataRow row = table.Rows[0];
				string propertyName = row["VarProperty"].ToString();
				string name = row["VarName"].ToString();
				string index = row["VarIndex"].ToString();
				VarNameWrapper value = null;
				if (!m_varNameDictionary.ContainsKey(propertyName) | init)
				{
					value = new VarNameWrapper(propertyName, name, index);
					m_varNameDictionary.Add(propertyName, value);
					firePropertyChangedEvent(propertyName);
				}
				else
				{
					value = (VarNameWrapper)m_varNameDictionary[propertyName];
					if ((value.Name != name) || (value.Index != index))
					{
						value.setValues(name, index);
						firePropertyChangedEvent(propertyName);
					}
				}
			}
		}

		/// <summary>
		/// Raises the event synchronously on the caller's thread. Nothing happens when no listener
		/// is attached.
		/// </summary>
		private void firePropertyChangedEvent(string propertyName)
		{
			if (VarNameChangedEvent != null)
			{
				VarNameChangedEvent(this, propertyName);
			}
		}

		#endregion

	}

	/// <summary>
	/// Mutable holder of a property's display name and index. Only this assembly can change those
	/// values, through setValues.
	/// </summary>
	public class VarNameWrapper : IVarNameWrapper
	{
		private string m_propertyName = string.Empty;
		private string m_name = string.Empty;
		private string m_index = string.Empty;
		
		internal VarNameWrapper(string propertyName)
		{
			m_propertyName = propertyName;
		}

		public VarNameWrapper(string propertyName, string name, string index)
		{
			m_propertyName = propertyName;
			m_name = name;
			m_index = index;
		}

		internal void setValues(string name, string index)
		{
			m_name = name;
			m_index = index;
		}
		#region IVarNameWrapper Members

		public string Index
		{
			get { return m_index; }
		}

		public string Name
		{
			get { return m_name; }
		}

		public string PropertyName
		{
			get { return m_propertyName; }
		}

		/// <summary>
		/// Joins the two values with no separator, so name "T" with index "3" gives "T3".
		/// </summary>
		public override string ToString()
		{
			return m_name + m_index;
		}

		/// <summary>
		/// Compares all three strings ordinally and accepts any IVarNameWrapper implementation, not
		/// only this class.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is IVarNameWrapper)
			{
				return
					string.Equals(m_propertyName, ((IVarNameWrapper)obj).PropertyName) &&
					string.Equals(m_name, ((IVarNameWrapper)obj).Name) &&
					string.Equals(m_index, ((IVarNameWrapper)obj).Index);
			}
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		#endregion

		/// <summary>
		/// Shared instance with an empty property name, name and index, returned by the service
		/// indexer for null or empty names.
		/// </summary>
		internal static readonly IVarNameWrapper EMPTY = new VarNameWrapper(string.Empty);
	}

}
