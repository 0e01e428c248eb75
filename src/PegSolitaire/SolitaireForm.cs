using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace Solitaire
{
    [DesignerGenerated]
    public partial class SolitaireForm : Form
    {
        // aan de klasse 'SolitaireBord' is een object spelbord toegevoegd.
        // dit spelbord kan de beschikbaarheid van de pionnen en de zetten op het bord bijhouden.
        // eveneens is er een labeltabel aangemaakt die op basis van het spelbord een interface aanmaakt.
        private SolitaireBord spelbord;
        /// <summary>
        /// 7 by 7, but only the 33 cross squares get a label. The four 2 by 2 corners stay null, so
        /// every loop over it checks for null. Text "X" means a peg and "" an empty square.
        /// </summary>
        private Label[,] labeltabel;
        // de attributen 'dimensie', 'tussenruimte_x' en 'tussenruimte_y' laten de attributen van het spelbord en vakken correct wijzigen
        // indien de grootte van het venster aangepast wordt
        private int dimensie;
        private int tussenruimte_x;
        private int tussenruimte_y;
        // 'vakjegeselecteerd', samen met 'vertrek_x', 'vertrek_y', 'stop_x' en 'stop_y' berekenen de gebruiker zijn invoer.
        // dit is nodig zodat, door aan het einde de zet te registreren, indien er een pion verwijderd moet worden, kan gekeken worden welke overeenkomt met de twee posities.
        private bool vakjegeselecteerd;
        /// <summary>
        /// vertrek_x comes from a label's Name (its row) and vertrek_y from its Tag (its column),
        /// matching the x, y order of SolitaireBord.
        /// </summary>
        private int vertrek_x;
        private int vertrek_y;
        private int stop_x;
        private int stop_y;
        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if ((disposing && components != null))
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.MenuStrip1 = new System.Windows.Forms.MenuStrip();
            this.OpnieuwToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EindeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // MenuStrip1
            // 
            this.MenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpnieuwToolStripMenuItem,
            this.EindeToolStripMenuItem});
            this.MenuStrip1.Location = new System.Drawing.Point(0, 0);
            this.MenuStrip1.Name = "MenuStrip1";
            this.MenuStrip1.Size = new System.Drawing.Size(284, 24);
            this.MenuStrip1.TabIndex = 0;
            this.MenuStrip1.Text = "MenuStrip1";
            // 
            // OpnieuwToolStripMenuItem
            // 
            this.OpnieuwToolStripMenuItem.Name = "OpnieuwToolStripMenuItem";
            this.OpnieuwToolStripMenuItem.Size = new System.Drawing.Size(64, 20);
            this.OpnieuwToolStripMenuItem.Text = "Opnieuw";
            this.OpnieuwToolStripMenuItem.Click += new System.EventHandler(this.OpnieuwToolStripMenuItem_Click);
            // 
            // EindeToolStripMenuItem
            // 
            this.EindeToolStripMenuItem.Name = "EindeToolStripMenuItem";
            this.EindeToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.EindeToolStripMenuItem.Text = "Einde";
            this.EindeToolStripMenuItem.Click += new System.EventHandler(this.EindeToolStripMenuItem_Click);
            // 
            // SolitaireForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 264);
            this.Controls.Add(this.MenuStrip1);
            this.MainMenuStrip = this.MenuStrip1;
            this.Name = "SolitaireForm";
            this.Text = "Solitaire";
            this.MenuStrip1.ResumeLayout(false);
            this.MenuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private System.Windows.Forms.MenuStrip MenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem OpnieuwToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem EindeToolStripMenuItem;
        public SolitaireForm()
        {
            // Resize is hooked before InitializeComponent, which sets ClientSize and can raise
            // Resize before labeltabel exists. That is why the handler checks labeltabel for null.
            this.Resize += new System.EventHandler(this.SolitaireForm_Resize);
            InitializeComponent();
            // attributen van de hierboven vermelde instanties worden geïnitaliseerd.
            spelbord = new SolitaireBord();
            labeltabel = new Label[7, 7];
            // These must be set before TekenVierkanten, which places the labels with them. The 40
            // only holds until the size set below raises Resize.
            dimensie = 40;
            tussenruimte_x = 20;
            tussenruimte_y = 20;
            this.TekenVierkanten();
            vakjegeselecteerd = false;
            // de achtergrondkleur wordt veranderd naar de kleur 'Khaki', zodat de interface minder afhangt van de standaard instellingen van .net.
            this.BackColor = System.Drawing.Color.Khaki;
            this.MinimumSize = new System.Drawing.Size(320, 320);
            // Setting the size raises Resize, which lays the board out again: 320 / 9 gives
            // dimensie 35, and both offsets become (320 - 7 * 35) / 2 = 37.
            this.ClientSize = new System.Drawing.Size(320, 320);
        }
        /// <summary>
        /// Both bounds are inclusive. Row i sets the vertical position and column j the horizontal
        /// one.
        /// </summary>
        private void tekenLabelVierkant(int beginwaarde_i, int eindwaarde_i, int beginwaarde_j, int eindwaarde_j)
        {
            // Het formulier wordt gevuld met labels die het vierkant vormen.
            // De labels hebben allen de text 'X', omdat deze standaard aanwezig worden verondersteld
            // hiermee wordt de opmaak van het speelveld bereikt.
            for (int i = beginwaarde_i; i <= eindwaarde_i; i++)
            {
                for (int j = beginwaarde_j; j <= eindwaarde_j; j++)
                {
                    labeltabel[i, j] = new Label();
                    labeltabel[i, j].Font = new Font("Arial", 18, FontStyle.Bold);
                    labeltabel[i, j].Text = "X";
                    labeltabel[i, j].Size = new System.Drawing.Size(dimensie, dimensie);
                    labeltabel[i, j].Location = new System.Drawing.Point((tussenruimte_x + j * dimensie), (tussenruimte_y + i * dimensie));
                    labeltabel[i, j].BorderStyle = BorderStyle.FixedSingle;
                    labeltabel[i, j].BackColor = System.Drawing.Color.Crimson;
                    labeltabel[i, j].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    // The handlers read the board position back from these: Tag holds the column
                    // (y) and Name holds the row (x) as text.
                    labeltabel[i, j].Tag = j;
                    labeltabel[i, j].Name = i.ToString();
                    labeltabel[i, j].MouseEnter += new System.EventHandler(this.Label_MouseEnter);
                    labeltabel[i, j].MouseLeave += new System.EventHandler(this.Label_MouseLeave);
                    labeltabel[i, j].MouseUp += new System.Windows.Forms.MouseEventHandler(this.Label_MouseUp);
                    labeltabel[i, j].MouseDown += new System.Windows.Forms.MouseEventHandler(this.Label_MouseDown);
                    this.Controls.Add(labeltabel[i, j]);
                }
            }
        }
        /// <summary>
        /// Five blocks make the cross: the centre 3 by 3 plus an arm of 2 by 3 on each side, 9 + 4
        /// * 6 = 33 squares.
        /// </summary>
        private void TekenVierkanten()
        {
            // met speciale coördinaten worden de twee grote vierkanten aangemaakt voor het speelbord.
            this.tekenLabelVierkant(2, 4, 0, 1);
            this.tekenLabelVierkant(2, 4, 2, 4);
            this.tekenLabelVierkant(2, 4, 5, 6);
            this.tekenLabelVierkant(0, 1, 2, 4);
            this.tekenLabelVierkant(5, 6, 2, 4);
            // de positie van het laatste vak wordt als eerst leeg getoond.
            labeltabel[3, 3].Text = "";
        }
        private void SolitaireForm_Resize(object sender, EventArgs e)
        {
            // na het aanpassen van de grootte, zal in eerste instantie het attribuutwaarde van 'dimensie' herschreven worden.
            // deze waarde geeft aan welke de grootte van de kwadraten moet worden.
            // dit is nodig om te vermijden dat het spelbord lijdt onder de aanpassing.
            this.dimensie = Math.Min(this.ClientSize.Width / 9, this.ClientSize.Height / 9);
            // hierbij zal eveneens, rekeninghoudend met de grootte van het formulier, de tussenruimte ingesteld worden.
            this.tussenruimte_x = (this.ClientSize.Width - 7 * dimensie) / 2;
            this.tussenruimte_y = (this.ClientSize.Height - 7 * dimensie) / 2;
            if (this.labeltabel != null)
            {
                // hieronder zal de grootte & locatie van de labels aangepast worden,
                // rekeninghoudend met de nieuw toegekende waarden voor de attributen.
                for (int i = 0; i <= 6; i++)
                {
                    for (int j = 0; j <= 6; j++)
                    {
                        if (this.labeltabel[i, j] != null)
                        {
                            this.labeltabel[i, j].Size = new System.Drawing.Size(dimensie, dimensie);
                            this.labeltabel[i, j].Location = new System.Drawing.Point((tussenruimte_x + j * dimensie), (tussenruimte_y + i * dimensie));
                        }
                    }
                }
                // Repaints once, after all labels have moved.
                this.Refresh();
            }
        }
        private void Label_MouseEnter(object sender, System.EventArgs e)
        {
            // mouseenter weergeeft: "Wanneer de cursor het label binnengaat."
            // bij het binnengaan van het label is wordt gekeken of het label een pion bevat.
            // aangezien het een sprong betreft, moet naast de pion die verplaatst gaat worden ook een andere pion op de sprongafstand zijn.
            // Vervolgens wordt ook gekeken of dit label zelf geselecteerd is.
            System.Windows.Forms.Label lblTemp = (System.Windows.Forms.Label)sender;
            // Lights a square only when it shows a peg, a jump from it exists and nothing is
            // selected yet, so only one square can be chosen at a time.
            if (lblTemp.Text != "" && spelbord.isSprongMogelijk(System.Convert.ToInt32(lblTemp.Name), System.Convert.ToInt32(lblTemp.Tag)) && this.vakjegeselecteerd == false)
            {
                // bij aanwezigheid van een pion wordt de achtergrondkleur herhaaldelijk fel gekleurd
                // dit geeft de gebruiker het signaal dat het vakje geselecteerde mag worden
                lblTemp.BackColor = System.Drawing.Color.Khaki;
            }
        }
        private void Label_MouseLeave(object sender, System.EventArgs e)
        {
            // Mouseleave weergeeft: "Wanneer de cursor het label verlaat."
            // bij het verlaten van het label zal de kleur terug op het initiële kleur worden gezet.
            // tenzij, stop het label geselecteerd te zijn met de muis.
            System.Windows.Forms.Label lblTemp = (System.Windows.Forms.Label)sender;
            // While a square is selected, its Blue is kept and other squares are left as they are.
            if (this.vakjegeselecteerd == false)
            {
                lblTemp.BackColor = System.Drawing.Color.Crimson;
            }
        }
        private void Label_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // MouseDown weergeeft: "Het moment dat de linkermuisknop (standaardinstelling) ingedrukt word."
            // Hierbij wordt gekeken of de pion in het geselecteerde label verzet mag worden.
            // het enige dat dit hierin afhangt is of het label weergeeft dat het pionnen kan verzetten
            System.Windows.Forms.Label lblTemp = (System.Windows.Forms.Label)sender;
            // The colour doubles as state: only a square lit by Label_MouseEnter can be selected.
            // Khaki is also the form's background colour.
            if (lblTemp.BackColor == System.Drawing.Color.Khaki)
            {
                // indien het label de achtergrondkleur Khaki heeft, wordt de begin x & y-coördinaten opgeslagen en wordt het label geselecteerd.
                this.vakjegeselecteerd = true;
                this.vertrek_x = System.Convert.ToInt32(lblTemp.Name);
                this.vertrek_y = System.Convert.ToInt32(lblTemp.Tag);
                lblTemp.BackColor = System.Drawing.Color.Blue;
            }
        }
        private void Label_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // MouseUp weergeeft: "Het moment dat de linkermuisknop losgelaten wordt."
            // Het ingedrukte label houdt de muis vast, dus sender is het vak waar de zet begon.
            // Het doelvak is het vak onder de cursor; kan de pion daarheen springen, dan wordt de zet uitgevoerd.
            System.Windows.Forms.Label lblTemp = (System.Windows.Forms.Label)sender;
            if (this.vakjegeselecteerd == true)
            {
                // Mono geeft een verkeerde e.Location zodra de cursor links van het ingedrukte label staat,
                // dus het doelvak wordt bepaald uit de positie van de cursor zelf.
                System.Drawing.Point plek = this.PointToClient(Control.MousePosition);
                int x = plek.X - this.tussenruimte_x;
                int y = plek.Y - this.tussenruimte_y;
                if (x >= 0 && y >= 0 && x < 7 * dimensie && y < 7 * dimensie && labeltabel[y / dimensie, x / dimensie] != null)
                {
                    this.stop_x = y / dimensie;
                    this.stop_y = x / dimensie;
                    if (spelbord.kanPionVerplaatstWorden(vertrek_x, vertrek_y, stop_x, stop_y))
                    {
                        spelbord.verplaatsPion(vertrek_x, vertrek_y, stop_x, stop_y);
                        labeltabel[vertrek_x, vertrek_y].Text = "";
                        labeltabel[(vertrek_x + stop_x) / 2, (vertrek_y + stop_y) / 2].Text = "";
                        labeltabel[stop_x, stop_y].Text = "X";
                    }
                }
                // de selectie eindigt altijd: alle vakjes krijgen terug hun initiële kleur.
                this.vakjegeselecteerd = false;
                foreach (Label vak in labeltabel)
                {
                    if (vak != null)
                    {
                        vak.BackColor = System.Drawing.Color.Crimson;
                    }
                }
                // na de laatste sprong wordt de speler verwittigd dat er geen zet meer overblijft.
                if (this.bepaalAantalResterendeZetten() == 0)
                {
                    MessageBox.Show("Er zijn geen zetten meer mogelijk.", this.Text);
                }
            }
        }
        /// <summary>
        /// Counts squares holding a peg that can jump, not single jumps, so a square with two
        /// possible jumps counts once. Zero means no move is left.
        /// </summary>
        private int bepaalAantalResterendeZetten()
        {
            // het aantal resterende zetten wordt berekend.
            // hiervoor wordt eerst gekeken of het label een pion bevat en of er een spong mogelijk is dmv. de instantie 'spelbord'.
            int resterendeZetten = 0;
            for (int i = 0; i <= 6; i++)
            {
                for (int j = 0; j <= 6; j++)
                {
                    if (labeltabel[i, j] != null)
                    {
                        if (labeltabel[i, j].Text == "X" && this.spelbord.isSprongMogelijk(i, j))
                        {
                            resterendeZetten += 1;
                        }
                    }
                }
            }

            return resterendeZetten;
        }
        private void EindeToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.Dispose();
        }

        private void reset()
        {
            // Board and labels are reset together so that a peg shows exactly where booltabel
            // holds one.
            spelbord = new SolitaireBord();
            for (int i = 0; i <= 6; i++)
            {
                for (int j = 0; j <= 6; j++)
                {
                    if (labeltabel[i, j] != null)
                    {
                        labeltabel[i, j].BackColor = System.Drawing.Color.Crimson;
                        labeltabel[i, j].Text = "X";
                    }
                }
            }
            // The same empty centre as in TekenVierkanten and the SolitaireBord constructor.
            labeltabel[3, 3].Text = "";
        }
        private void OpnieuwToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            reset();
        }
    }
}
