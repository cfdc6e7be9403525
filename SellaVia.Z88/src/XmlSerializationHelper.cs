/*
 * Gathers the model's materials, graphics, loads, temperature loads, displacements and load
 * combinations into one object that XmlSerializer writes as a FemModel root element. The
 * constructor starts every list empty, so callers can add items at once without a null check. Each
 * property passes its list straight through, and its attributes tell the serializer which element
 * types the list may hold.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SellaVia.Z88
{
	/// <summary>
	/// Helper class for (de-)serializing all FEM relevant collections
	/// </summary>
	[XmlRoot("FemModel")]
	public class XmlSerializationHelper
	{

		private List<FemMaterial> materials;
			private List<FemGraphicsBase> graphics;
			private List<FemLoadBase> loads;
			private List<FemLoadCombination> loadcombinations;

		private List<FemDisplacement> displacements;

		private List<FemPanelTemperaturLoad> temploads;

		public XmlSerializationHelper()
		{
			this.graphics = new List<FemGraphicsBase>() ;
			this.loads = new List<FemLoadBase>() ;
			this.loadcombinations = new List<FemLoadCombination>() ;            
			this.displacements = new List<FemDisplacement>() ;
			this.materials = new List<FemMaterial>() ;
			this.temploads = new List<FemPanelTemperaturLoad>();
		}
				
		#region Properties
		
		[XmlArrayItem(typeof(FemMaterial))]
		public List<FemMaterial> Materials
		{
			get	{return materials;	}
			set	{materials = value;}
		}
		
		/// <summary>
		/// These XmlArrayItem entries let the serializer write and read each listed subclass under
		/// its own element name; a Graphics item of any other subclass makes serialization throw.
		/// </summary>
		[XmlArrayItem(typeof(FemGraphicsRectangle))]
		[XmlArrayItem(typeof(FemGraphicsPolyLine))]
		public List<FemGraphicsBase> Graphics
		{
			get	{return graphics;	}
			set	{graphics = value;}
		}

		/// <summary>
		/// Only these three load types are declared here; FemPanelTemperaturLoad objects go through
		/// Temploads instead.
		/// </summary>
		[XmlArrayItem(typeof(FemDeadWeightLoad))]
		[XmlArrayItem(typeof(FemPointLoad))]
		[XmlArrayItem(typeof(FemDistributedload))]
		public List<FemLoadBase> Loads
		{
			get	{return loads;	}
			set	{loads = value;}
		}
		
		[XmlArrayItem(typeof(FemDisplacement))]
		public List<FemDisplacement> Displacements
		{
			get	{return displacements;	}
			set	{displacements = value;	}
		}

		[XmlArrayItem(typeof(FemPanelTemperaturLoad))]
		public List<FemPanelTemperaturLoad> Temploads
		{
			get	{return temploads;	}
			set	{temploads = value;	}
		}
		
		[XmlArrayItem(typeof(FemLoadCombination))]
		public List<FemLoadCombination> LoadCombinations
		{
			get	{return loadcombinations;	}
			set	{loadcombinations = value;}
		}
		#endregion
	}
}
