/*
 * Modal dialog that edits an X, Y pair: callers seed it through the constructor or CoordX and
 * CoordY, set Location, and read the properties back after it closes. Values are shown to one
 * decimal, and only the OK handler writes the boxes back into the fields.
 */
using System.Windows;

namespace DrawToolsLib
{
    public partial class CoordEditor : Window
    {
        public double m_x, m_y;
        Point locationPt;
        public CoordEditor()
        {            
            InitializeComponent();
        }

        public CoordEditor(Point pt)
        {
            InitializeComponent();
            m_x = pt.X;
            m_y = pt.Y;
            XCoord.Text = m_x.ToString("F1");
            YCoord.Text = m_y.ToString("F1");
        }

        public double CoordX
        {
            set { m_x = value; }
            get { return m_x; }
        }

        public double CoordY
        {
            set { m_y = value; }
            get { return m_y; }
        }

        public Point Location
        {
            set { locationPt = value; }
            get { return locationPt; }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Location should be set before the window loads; if it is never set, the window opens
            // at the point zero, zero.
            this.Top = locationPt.Y;
            this.Left = locationPt.X;

            // The boxes are refilled here so that values set through CoordX or CoordY after
            // construction are shown.
            XCoord.Text = m_x.ToString("F1");
            YCoord.Text = m_y.ToString("F1");
        }
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            double val;
            // A box that fails to parse keeps the old value. Because the boxes show F1 text,
            // accepting an unedited 12.345 stores 12.3.
            if (double.TryParse(XCoord.Text, out val)) m_x = val;
            if (double.TryParse(YCoord.Text, out val)) m_y = val;

            DialogResult = true;

            Close();
        }

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape) Close();
        }
    }
}
