global using System;
global using System.Collections.Generic;
global using System.Drawing;
global using System.Windows.Forms;
