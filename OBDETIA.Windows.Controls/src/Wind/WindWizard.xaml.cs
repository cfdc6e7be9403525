/*
 * A window that hosts the FrontW editor control and reads its shared WindOnVerticalWall instance.
 * WS gives cpe times qz for the region the user chose; WD gives the same product for the
 * windowardDeep region. Both use the application's main distributed load unit.
 */
using SellaVia.Measurement;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using WindDIN1055;
using WindDIN1055_4_2005_03;
using static WindDIN1055_4_2005_03.WindOnVerticalWall;

namespace OBDETIA.Windows.Controls.Wind
{
    /// <summary>
    /// Interaktionslogik für WindWizard.xaml
    /// </summary>
    public partial class WindWizard : Window
    {
        OBDETIA.Contracts.IMeasurementService measurementService = OBDETIA.Services.ApplicationServices.getService<OBDETIA.Contracts.IMeasurementService>();
        WindOnVerticalWall wl=null;
        public WindWizard()
        {
            InitializeComponent();
            // FrontW exists only after InitializeComponent, so wl is taken here; it is the same
            // object the control edits.
            wl = FrontW.WindLoad;
            DataContext = new OBDETIA.ViewModel.WindLoadViewModel();
        }

        private void OnClosed(object sender, EventArgs e)
        {

        }

        public double WS
        {
            get
            {
                return wl.cpe * wl.get_qz(measurementService.MainDistributedloadUnit);
            }
        }

        /// <summary>
        /// Switches the shared object to windowardDeep, computes the product, and restores the
        /// user's region, so after a normal return the editor state is unchanged.
        /// </summary>
        public double WD
        {
            get
            {
                WindOnVerticalWall.WallRegionType wallType;
                wallType = wl.WallRegion;
                wl.WallRegion = WindOnVerticalWall.WallRegionType.windowardDeep;
                double ret = wl.cpe * wl.get_qz(measurementService.MainDistributedloadUnit);
                wl.WallRegion = wallType;
                return ret;
            }
        }

    }
}
