/*
 * A borderless, centred form that shows only the logo image.
 */
using System.Windows.Forms;

namespace FennoLin
{
    public partial class SplashScreen : Form
    {
        public SplashScreen()
        {
            InitializeComponent();
        }
    }
}
