using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

namespace solitaire
{
	/// <summary>
	/// Main window of the card game.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		private int delay_count;
		private FlyingCards flying_cards;
		private bool bUseAdvancedAutoPlay = true;
		private bool bAutoPlayMoved;

		private bool bFirstDraw;
		private bool bOriginUpStack;
		private bool bOriginSuitStack;
		private GameScore game_score;

		private bool bOutOfMemoryMessageShown = false;

		private bool bFinished;
		private Finished_animation fa;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuItem_File;
		private System.Windows.Forms.MenuItem menuItem_Exit;
		private System.Windows.Forms.MenuItem menuItem_separator;
		private System.Windows.Forms.MenuItem menuItem_Deal;
		private System.Windows.Forms.MenuItem menuItem_AutoAlign;
		private System.Windows.Forms.MenuItem menuItem_Choose_deck;
		private System.Windows.Forms.MenuItem menuItem_Draw;
		private System.Windows.Forms.MenuItem menuItem_DrawThree;
		private System.Windows.Forms.MenuItem menuItem_DrawOne;
		private Settings settings;
		private System.Windows.Forms.Timer load_card_timer;
		private System.Windows.Forms.MenuItem menuItem_AutoFinish;
		private System.Windows.Forms.Timer auto_finish_timer;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.StatusBarPanel statusBarPanel_Time;
		private System.Windows.Forms.MenuItem menuItem_View;
		private System.Windows.Forms.MenuItem menuItem_View_status;
		private System.Windows.Forms.Timer game_timer;
		private System.Windows.Forms.MenuItem menuItem_Rules_options;
		private System.Windows.Forms.MenuItem menuItem_Rules_peek;
		private System.Windows.Forms.MenuItem menuItem_Rules_enforced;
		private System.Drawing.Size settings_size_difference;
		private System.Windows.Forms.MenuItem menuItem_Fit_to_window;
		private System.Windows.Forms.MenuItem menuItem_Help;
		private System.Windows.Forms.MenuItem menuItem_About;
		private double last_percent_x_resize;
		private double last_percent_y_resize;

		private System.Windows.Forms.MenuItem menuItem_QuickDeal;
		private System.Windows.Forms.MenuItem menuItem_QuickResize;
		private System.Windows.Forms.MenuItem menuItem_QuickPeekMode;
		private System.Windows.Forms.MenuItem menuItem_QuickRules;
		private System.Windows.Forms.MenuItem menuItem_QuickDraw1or3;
		private bool bRulesEnforced;
		private bool bPeekMode;
		private Card peek_card;
		private bool peeking;
		private System.Windows.Forms.Timer finished_animation_timer;
		private System.Windows.Forms.StatusBarPanel statusBarPanel_Score;
		private DateTime game_time_start;
		private System.Windows.Forms.MenuItem menuItem_AutoPlay;
		private System.Windows.Forms.MenuItem menuItem_separator2;
		private System.Windows.Forms.Timer auto_play_timer;
		private System.Windows.Forms.Timer auto_play2_timer;

		private Image[] face_down_cards;
		private int face_down_card_index;

		private Deck deck;

		private Stack[] suit_stack;
		private Stack down_stack;
		private Stack up_stack;
		private Stack[] play_stack;
		private ArrayList cards;
		private ArrayList held_cards;
		private ArrayList doilies;
		private Card down_stack_doily;
		private Card up_stack_doily;
		private Card[] suit_stack_doily;
		private Card[] play_stack_doily;

		private int slot_width;
		private int x_offset;
		private int y_offset;

		private int last_mouse_x;
		private int last_mouse_y;

		private int last_image_x;
		private int last_image_y;

		private int undo_delta_x;
		private int undo_delta_y;
		private Stack undo_from_stack;

		private IEnumerator load_card_enumerator;

		private Image held_image;
		private Image static_image;
		private Image canvas;
		private Image logo;


		private System.ComponentModel.IContainer components;

		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//

			InitializeComponent();

			delay_count = 0;
			flying_cards = null;
			bAutoPlayMoved = false;

			bOriginUpStack = false;
			bOriginSuitStack = false;

			bFirstDraw = true;

			game_score = new GameScore(this);

			bOutOfMemoryMessageShown = false;

            // load the preferences
			settings = new Settings();
			// Preferences are loaded before the window bounds, the menus or the deck size are set,
			// since all of them are read from settings.
			settings.Load();

			if( settings.Maximized ) this.WindowState = FormWindowState.Maximized;
			else
			{
				this.StartPosition = FormStartPosition.Manual;
				this.Bounds = new Rectangle(settings.x, settings.y, settings.Width, settings.Height);
			}									
			this.menuItem_View_status.Checked = settings.bViewStatus;

			// show or hide the status bar
			if( menuItem_View_status.Checked ) this.statusBar.Show();
			else this.statusBar.Hide();
			
			last_percent_x_resize = 1.0;
			last_percent_y_resize = 1.0;

			this.bRulesEnforced = settings.bEnforceRules;
			this.menuItem_Rules_enforced.Checked = settings.bEnforceRules;
			if( this.bRulesEnforced ) this.menuItem_QuickRules.Text = "&Rules: ON";
			else this.menuItem_QuickRules.Text = "&Rules: OFF";

			this.bPeekMode = settings.bPeekMode;
			this.menuItem_Rules_peek.Checked = settings.bPeekMode;
			if( this.bPeekMode ) this.menuItem_QuickPeekMode.Text = "&Peek mode: ON";
			else this.menuItem_QuickPeekMode.Text = "&Peek mode: OFF";

			peeking = false;

			face_down_cards = null;
			// The face-down image name is static, shared by every card, and saved on close.
			Card.BackgroundName = settings.FaceDownImage;
			face_down_card_index = Array.IndexOf(Card.BackgroundNames, Card.BackgroundName);

			if( bRulesEnforced && !bPeekMode ) this.logo = new Bitmap(typeof(MainForm), "logo2.gif");
			else this.logo = new System.Drawing.Bitmap(typeof(MainForm), "logo.gif");

			// The draw-count menu checks must be set before the up-stack doily is created, because
			// the doily type is chosen from menuItem_DrawThree.Checked.
			if( settings.DrawCount == 1 ) { this.menuItem_QuickDraw1or3.Text = "Draw: 1"; this.menuItem_DrawThree.Checked = false; this.menuItem_DrawOne.Checked = true; }
			else { this.menuItem_QuickDraw1or3.Text = "Draw: 3"; this.menuItem_DrawThree.Checked = true; this.menuItem_DrawOne.Checked = false; }
			this.menuItem_AutoAlign.Checked = settings.bAutoAlign;
			this.menuItem_AutoFinish.Checked = settings.bAutoFinish;

			// create the deck
			if( settings.Maximized )
			{
				int width, height;

				// look to see how big the screen resolution is
				if( System.Windows.Forms.Screen.AllScreens != null && System.Windows.Forms.Screen.AllScreens[0] != null )
				{
					// This is the same 5/42 sizing as in FitToWindow, based on the primary
					// screen's working area. For example, 1260 pixels gives a 150 x 214 card.
					width = Screen.AllScreens[0].WorkingArea.Width * 5 / 42;
					height = width * 10 / 7;
				}
				else
				{
					// The fallback keeps the same 7:10 ratio: 105 * 10 / 7 = 150.
					width = 105;
					height = 150;
				}

				this.deck = new Deck(width, height);
			}
			else this.deck = new Deck(settings.CardWidth, settings.CardHeight);

			// create the cards
			cards = new ArrayList();
			held_cards = new ArrayList();

			// create the suit stacks
			suit_stack = new Stack[4];
			suit_stack[0] = new Stack();
			suit_stack[1] = new Stack();
			suit_stack[2] = new Stack();
			suit_stack[3] = new Stack();

			// create the down stack
			down_stack = new Stack();

			// create the up stack
			up_stack = new Stack();

			// create the play stacks
			play_stack = new Stack[7];
			for (int i=0;i<7;++i) play_stack[i] = new Stack();

			// create the doilies
			doilies = new ArrayList();
			suit_stack_doily = new Card[4];
			play_stack_doily = new Card[7];

			// create the down stack doily
			down_stack_doily = new Face_down_stack_doily();
			// The order of the doilies list is the order in which they are drawn, under all cards.
			doilies.Add(down_stack_doily);

			// create the up stack doily
			if( menuItem_DrawThree.Checked ) up_stack_doily = new Face_up_three_stack_doily();
			else up_stack_doily = new Face_up_stack_doily();
			doilies.Add(up_stack_doily);

			// create the suit stack doilies
			suit_stack_doily[0] = new Face_up_suit_stack_doily();
			doilies.Add(suit_stack_doily[0]);
			suit_stack_doily[1] = new Face_up_suit_stack_doily();
			doilies.Add(suit_stack_doily[1]);
			suit_stack_doily[2] = new Face_up_suit_stack_doily();
			doilies.Add(suit_stack_doily[2]);
			suit_stack_doily[3] = new Face_up_suit_stack_doily();
			doilies.Add(suit_stack_doily[3]);

			// create the play stack doilies
			play_stack_doily[0] = new Vertical_stack_doily();
			doilies.Add(play_stack_doily[0]);
			play_stack_doily[1] = new Vertical_stack_doily();
			doilies.Add(play_stack_doily[1]);
			play_stack_doily[2] = new Vertical_stack_doily();
			doilies.Add(play_stack_doily[2]);
			play_stack_doily[3] = new Vertical_stack_doily();
			doilies.Add(play_stack_doily[3]);
			play_stack_doily[4] = new Vertical_stack_doily();
			doilies.Add(play_stack_doily[4]);
			play_stack_doily[5] = new Vertical_stack_doily();
			doilies.Add(play_stack_doily[5]);
			play_stack_doily[6] = new Vertical_stack_doily();
			doilies.Add(play_stack_doily[6]);

			// Slot width and offsets have to exist before Deal, which positions cards from them.
			this.ResizeToCardSize();

			last_mouse_x = 0;
			last_mouse_y = 0;

			last_image_x = 0;
			last_image_y = 0;

			canvas = null;

			static_image = null;

			Deal();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuItem_File = new System.Windows.Forms.MenuItem();
			this.menuItem_Deal = new System.Windows.Forms.MenuItem();
			this.menuItem_Draw = new System.Windows.Forms.MenuItem();
			this.menuItem_DrawThree = new System.Windows.Forms.MenuItem();
			this.menuItem_DrawOne = new System.Windows.Forms.MenuItem();
			this.menuItem_Rules_options = new System.Windows.Forms.MenuItem();
			this.menuItem_Rules_peek = new System.Windows.Forms.MenuItem();
			this.menuItem_Rules_enforced = new System.Windows.Forms.MenuItem();
			this.menuItem_AutoAlign = new System.Windows.Forms.MenuItem();
			this.menuItem_AutoFinish = new System.Windows.Forms.MenuItem();
			this.menuItem_separator = new System.Windows.Forms.MenuItem();
			this.menuItem_Choose_deck = new System.Windows.Forms.MenuItem();
			this.menuItem_AutoPlay = new System.Windows.Forms.MenuItem();
			this.menuItem_separator2 = new System.Windows.Forms.MenuItem();
			this.menuItem_Exit = new System.Windows.Forms.MenuItem();
			this.menuItem_QuickDeal = new System.Windows.Forms.MenuItem();
			this.menuItem_QuickDraw1or3 = new System.Windows.Forms.MenuItem();
			this.menuItem_QuickPeekMode = new System.Windows.Forms.MenuItem();
			this.menuItem_QuickRules = new System.Windows.Forms.MenuItem();
			this.menuItem_View = new System.Windows.Forms.MenuItem();
			this.menuItem_View_status = new System.Windows.Forms.MenuItem();
			this.menuItem_Fit_to_window = new System.Windows.Forms.MenuItem();
			this.menuItem_QuickResize = new System.Windows.Forms.MenuItem();
			this.menuItem_Help = new System.Windows.Forms.MenuItem();
			this.menuItem_About = new System.Windows.Forms.MenuItem();
			this.load_card_timer = new System.Windows.Forms.Timer(this.components);
			this.auto_finish_timer = new System.Windows.Forms.Timer(this.components);
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.statusBarPanel_Score = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel_Time = new System.Windows.Forms.StatusBarPanel();
			this.game_timer = new System.Windows.Forms.Timer(this.components);
			this.finished_animation_timer = new System.Windows.Forms.Timer(this.components);
			this.auto_play_timer = new System.Windows.Forms.Timer(this.components);
			this.auto_play2_timer = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel_Score)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel_Time)).BeginInit();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuItem_File,
																					 this.menuItem_QuickDeal,
																					 this.menuItem_QuickDraw1or3,
																					 this.menuItem_QuickPeekMode,
																					 this.menuItem_QuickRules,
																					 this.menuItem_View,
																					 this.menuItem_QuickResize,
																					 this.menuItem_Help});
			// 
			// menuItem_File
			// 
			this.menuItem_File.Index = 0;
			this.menuItem_File.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuItem_Deal,
																						  this.menuItem_Draw,
																						  this.menuItem_Rules_options,
																						  this.menuItem_AutoAlign,
																						  this.menuItem_AutoFinish,
																						  this.menuItem_separator,
																						  this.menuItem_Choose_deck,
																						  this.menuItem_AutoPlay,
																						  this.menuItem_separator2,
																						  this.menuItem_Exit});
			this.menuItem_File.Text = "&File";
			// 
			// menuItem_Deal
			// 
			this.menuItem_Deal.Index = 0;
			this.menuItem_Deal.Shortcut = System.Windows.Forms.Shortcut.F2;
			this.menuItem_Deal.Text = "&Deal";
			this.menuItem_Deal.Click += new System.EventHandler(this.menuItem_Deal_Click);
			// 
			// menuItem_Draw
			// 
			this.menuItem_Draw.Index = 1;
			this.menuItem_Draw.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuItem_DrawThree,
																						  this.menuItem_DrawOne});
			this.menuItem_Draw.Text = "Dra&w";
			// 
			// menuItem_DrawThree
			// 
			this.menuItem_DrawThree.Checked = true;
			this.menuItem_DrawThree.Index = 0;
			this.menuItem_DrawThree.Text = "&3";
			this.menuItem_DrawThree.Click += new System.EventHandler(this.menuItem_DrawThree_Click);
			// 
			// menuItem_DrawOne
			// 
			this.menuItem_DrawOne.Index = 1;
			this.menuItem_DrawOne.Text = "&1";
			this.menuItem_DrawOne.Click += new System.EventHandler(this.menuItem_DrawOne_Click);
			// 
			// menuItem_Rules_options
			// 
			this.menuItem_Rules_options.Index = 2;
			this.menuItem_Rules_options.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								   this.menuItem_Rules_peek,
																								   this.menuItem_Rules_enforced});
			this.menuItem_Rules_options.Text = "&Rules";
			// 
			// menuItem_Rules_peek
			// 
			this.menuItem_Rules_peek.Checked = true;
			this.menuItem_Rules_peek.Index = 0;
			this.menuItem_Rules_peek.Text = "&Peek mode";
			this.menuItem_Rules_peek.Click += new System.EventHandler(this.menuItem_Rules_peek_Click);
			// 
			// menuItem_Rules_enforced
			// 
			this.menuItem_Rules_enforced.Checked = true;
			this.menuItem_Rules_enforced.Index = 1;
			this.menuItem_Rules_enforced.Text = "&Enforced";
			this.menuItem_Rules_enforced.Click += new System.EventHandler(this.menuItem_Rules_enforced_Click);
			// 
			// menuItem_AutoAlign
			// 
			this.menuItem_AutoAlign.Checked = true;
			this.menuItem_AutoAlign.Index = 3;
			this.menuItem_AutoAlign.Text = "&Auto align cards";
			this.menuItem_AutoAlign.Click += new System.EventHandler(this.menuItem_AutoAlign_Click);
			// 
			// menuItem_AutoFinish
			// 
			this.menuItem_AutoFinish.Checked = true;
			this.menuItem_AutoFinish.Index = 4;
			this.menuItem_AutoFinish.Text = "Auto &Finish";
			this.menuItem_AutoFinish.Click += new System.EventHandler(this.menuItem_AutoFinish_Click);
			// 
			// menuItem_separator
			// 
			this.menuItem_separator.Index = 5;
			this.menuItem_separator.Text = "-";
			// 
			// menuItem_Choose_deck
			// 
			this.menuItem_Choose_deck.Index = 6;
			this.menuItem_Choose_deck.Text = "&Choose Deck";
			this.menuItem_Choose_deck.Click += new System.EventHandler(this.menuItem_Choose_deck_Click);
			// 
			// menuItem_AutoPlay
			// 
			this.menuItem_AutoPlay.Index = 7;
			this.menuItem_AutoPlay.Text = "Auto &Play";
			this.menuItem_AutoPlay.Click += new System.EventHandler(this.menuItem_AutoPlay_Click);
			// 
			// menuItem_separator2
			// 
			this.menuItem_separator2.Index = 8;
			this.menuItem_separator2.Text = "-";
			// 
			// menuItem_Exit
			// 
			this.menuItem_Exit.Index = 9;
			this.menuItem_Exit.Text = "E&xit";
			this.menuItem_Exit.Click += new System.EventHandler(this.menuItem_Exit_Click);
			// 
			// menuItem_QuickDeal
			// 
			this.menuItem_QuickDeal.Index = 1;
			this.menuItem_QuickDeal.Text = "&Deal";
			this.menuItem_QuickDeal.Click += new System.EventHandler(this.menuItem_QuickDeal_Click);
			// 
			// menuItem_QuickDraw1or3
			// 
			this.menuItem_QuickDraw1or3.Index = 2;
			this.menuItem_QuickDraw1or3.Text = "Draw: 3";
			this.menuItem_QuickDraw1or3.Click += new System.EventHandler(this.menuItem_QuickDraw1or3_Click);
			// 
			// menuItem_QuickPeekMode
			// 
			this.menuItem_QuickPeekMode.Index = 3;
			this.menuItem_QuickPeekMode.Text = "&Peek mode: ON";
			this.menuItem_QuickPeekMode.Click += new System.EventHandler(this.menuItem_QuickPeekMode_Click);
			// 
			// menuItem_QuickRules
			// 
			this.menuItem_QuickRules.Index = 4;
			this.menuItem_QuickRules.Text = "&Rules: ON";
			this.menuItem_QuickRules.Click += new System.EventHandler(this.menuItem_QuickRules_Click);
			// 
			// menuItem_View
			// 
			this.menuItem_View.Index = 5;
			this.menuItem_View.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuItem_View_status,
																						  this.menuItem_Fit_to_window});
			this.menuItem_View.Text = "&View";
			// 
			// menuItem_View_status
			// 
			this.menuItem_View_status.Checked = true;
			this.menuItem_View_status.Index = 0;
			this.menuItem_View_status.Text = "&Staus panel";
			this.menuItem_View_status.Click += new System.EventHandler(this.menuItem_View_status_Click);
			// 
			// menuItem_Fit_to_window
			// 
			this.menuItem_Fit_to_window.Index = 1;
			this.menuItem_Fit_to_window.Text = "&Fit to window width";
			this.menuItem_Fit_to_window.Click += new System.EventHandler(this.menuItem_Fit_to_window_Click);
			// 
			// menuItem_QuickResize
			// 
			this.menuItem_QuickResize.Index = 6;
			this.menuItem_QuickResize.Text = "|<- Fit to &Width ->|";
			this.menuItem_QuickResize.Click += new System.EventHandler(this.menuItem_QuickResize_Click);
			// 
			// menuItem_Help
			// 
			this.menuItem_Help.Index = 7;
			this.menuItem_Help.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuItem_About});
			this.menuItem_Help.Text = "&Help";
			// 
			// menuItem_About
			// 
			this.menuItem_About.Index = 0;
			this.menuItem_About.Shortcut = System.Windows.Forms.Shortcut.F1;
			this.menuItem_About.Text = "&About";
			this.menuItem_About.Click += new System.EventHandler(this.menuItem_About_Click);
			// 
			// load_card_timer
			// 
			this.load_card_timer.Interval = 250;
			this.load_card_timer.Tick += new System.EventHandler(this.load_card_timer_Tick);
			// 
			// auto_finish_timer
			// 
			this.auto_finish_timer.Tick += new System.EventHandler(this.auto_finish_timer_Tick);
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 427);
			this.statusBar.Name = "statusBar";
			this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						 this.statusBarPanel_Score,
																						 this.statusBarPanel_Time});
			this.statusBar.ShowPanels = true;
			this.statusBar.Size = new System.Drawing.Size(592, 22);
			this.statusBar.TabIndex = 0;
			// 
			// statusBarPanel_Score
			// 
			this.statusBarPanel_Score.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
			// 
			// statusBarPanel_Time
			// 
			this.statusBarPanel_Time.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
			// 
			// game_timer
			// 
			this.game_timer.Interval = 1000;
			this.game_timer.Tick += new System.EventHandler(this.game_timer_Tick);
			// 
			// finished_animation_timer
			// 
			this.finished_animation_timer.Tick += new System.EventHandler(this.finished_animation_timer_Tick);
			// 
			// auto_play_timer
			// 
			this.auto_play_timer.Interval = 1000;
			this.auto_play_timer.Tick += new System.EventHandler(this.auto_play_timer_Tick);
			// 
			// auto_play2_timer
			// 
			this.auto_play2_timer.Tick += new System.EventHandler(this.auto_play2_timer_Tick);
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.DarkGreen;
			this.ClientSize = new System.Drawing.Size(592, 449);
			this.Controls.Add(this.statusBar);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu;
			this.Name = "MainForm";
			this.Text = "Freedom Solitaire";
			this.Resize += new System.EventHandler(this.MainForm_Resize);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainForm_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel_Score)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel_Time)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void ResizeToCardSize()
		{
			// calculate card metrics
            slot_width = deck.CardWidth + deck.CardWidth / 5;
			// The numbers are chosen so that seven slots, each 6/5 of a card width, fill the
			// space. For example, with a card 105 x 150: slot 126, x_offset 10, y_offset 225.
			x_offset = deck.CardWidth / 10;
            y_offset = deck.CardHeight * 3 / 2;

			// resize the doilies
			foreach( Card card in doilies ) card.Resize(deck.CardWidth, deck.CardHeight);

			// set doily positions
			down_stack_doily.SetPosition(x_offset, x_offset, 0);
			up_stack_doily.SetPosition(slot_width + x_offset, x_offset, 0);
			// The suit stacks take slots 3 to 6, so slot 2 of the top row stays empty.
			for (int i=0;i<4;i++) suit_stack_doily[i].SetPosition(slot_width*(i+3) + x_offset, x_offset, 0);
			for (int i=0;i<7;i++) play_stack_doily[i].SetPosition(slot_width*i + x_offset, y_offset, 0);

			// Card positions are scaled by the last resize ratios. These must be set before this
			// call, and they stay 1.0 until FitToWindow changes them.
			foreach( Card card in cards )
				card.SetPosition((int) (card.pos_x * last_percent_x_resize),
								 (int) (card.pos_y * last_percent_y_resize),
								 card.z_order);
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			try
			{
				// Only one instance runs. With a zero timeout, WaitOne returns false at once when
				// another process holds the named mutex, and this process exits.
				System.Threading.Mutex mutex = new System.Threading.Mutex(false, "Cheaters' Solitaire91bff685-d71b-4a53-9e44-82d128477e00");
				if( mutex.WaitOne(0, false) == false )
				{
					return;
				}
				MainForm form;
				// If the form cannot be built for lack of memory, a message is shown and the
				// process ends before the message loop starts.
				try { form = new MainForm(); }
				catch( System.OutOfMemoryException oom )
				{
					MessageBox.Show(string.Format("Error:  The system was not able to allocate enough memory to load Cheaters' Solitaire.  Try closing other running applications and then run this game again.  If the error continues to happen then you will not be able to run this game on your machine.  We apologize for the inconvenience.\n\nHere is the techincal information on the error:\n{0}\n{1}", oom.Message, oom.StackTrace));
					return;
				}
				Application.Run(form);
				mutex.ReleaseMutex();
			}
			catch( System.OutOfMemoryException oom )
			{
				MessageBox.Show(string.Format("The system ran out of memory while running Cheaters' Solitaire.  You can try exiting other running application to free up some system resources and then run the game again.\n\nHere's the techincal information on the error:\n{0}\n{1}", oom.Message, oom.StackTrace));
			}
			catch( System.Exception e )
			{
				MessageBox.Show(string.Format("An unexpected error has occurred that was not corrected during the debugging and testing of this software.  Please try running the game again.  We apologize if you were in the middle of a game when it crashed.\n\nHere's the techincal information on the error:\n{0}\n{1}", e.Message, e.StackTrace));
			}
		}

		/// <summary>
		/// This is double buffering: the static board and the dragged image are composed on canvas,
		/// then copied in one blit. Without a drag, the static board is copied directly.
		/// </summary>
		private void MainForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g;
			Font f;

			try
			{
				// A minimised window has a zero-size client area. Bitmaps of that size cannot be
				// created.
				if( ClientSize.Width < 1 || ClientSize.Height < 1 ) return;

				// Both buffers are sized to the client area when they are created. Resize disposes
				// them so they are rebuilt here at the new size.
				if( canvas == null ) canvas = new Bitmap(ClientSize.Width, ClientSize.Height, e.Graphics);
				g = Graphics.FromImage(canvas);
				if( static_image == null )
				{
					static_image = new Bitmap(ClientSize.Width, ClientSize.Height, e.Graphics);
					DrawStaticBoard();
				}
				if( held_image != null )
				{
					g.DrawImage(static_image, 0, 0);
					g.DrawImage(held_image, last_image_x, last_image_y);
					e.Graphics.DrawImage(canvas, 0, 0);
				}
				else e.Graphics.DrawImage(static_image, 0, 0);

				g.Dispose();
				g = null;
			}
			catch( Exception ex )
			{
				f = new System.Drawing.Font("default", 12);
				e.Graphics.Clear(Color.Blue);
				e.Graphics.DrawString(string.Format("ERROR:\n{0}\n{1}", ex.Message, ex.StackTrace), f, System.Drawing.Brushes.White, 0, 0);
			}
		}

		/// <summary>
		/// The background is left unerased because Paint covers the whole client area. Erasing
		/// first would cause flicker.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}

		private void menuItem_Exit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// This restarts the play clock. The score's time values are measured from game_time_start.
		/// </summary>
		public void StartTimer()
		{
			if( game_timer.Enabled == true )
			{
				// stop the timer
				game_timer.Stop();
			}

			game_time_start = DateTime.Now;
			
			// start the timer
			game_timer.Start();
		}

		/// <summary>
		/// Ending a game also stops both auto players. Clearing flying_cards drops any animation
		/// that was in progress.
		/// </summary>
		public void StopTimer()
		{
			if( auto_play_timer.Enabled == true ) auto_play_timer.Stop();

			if( auto_play2_timer.Enabled == true )
			{
				flying_cards = null;
				auto_play2_timer.Stop();
			}

			bFirstDraw = true;
			game_score.Finished();
			if( game_timer.Enabled == true ) game_timer.Stop();
		}

		private void DrawCards()
		{
			// Each drawn card is removed from the list and re-added, which moves it to the end so
			// it is drawn on top. RefreshZOrder then replaces the -1 placeholder z order.
			Card card = down_stack.NextCard();
			if( card != null )
			{
				// The first-draw score is recorded once per pass through the stock. bFirstDraw is
				// set again whenever the up stack is recycled or play stops.
				if( bFirstDraw )
				{
					game_score.FirstDraw();
					bFirstDraw = false;
				}

				this.cards.Remove(card);
				card.FaceDown = false;
				card.Up3Pos = 0;
				card.SetPosition(slot_width + x_offset, x_offset, -1);
				this.up_stack.Add(card);
				this.cards.Add(card);
			}

			if( menuItem_DrawThree.Checked )
			{
				card = down_stack.NextCard();
				if( card != null )
				{
					this.cards.Remove(card);
					card.FaceDown = false;
					// In draw-three mode, cards fan by one Slip per position: Up3Pos 0, 1 and 2.
					card.Up3Pos = 1;
					card.SetPosition(slot_width + x_offset + card.Slip, x_offset + card.Slip, -1);
					this.up_stack.Add(card);
					this.cards.Add(card);
				}

				card = down_stack.NextCard();
				if( card != null )
				{
					this.cards.Remove(card);
					card.FaceDown = false;
					card.Up3Pos = 2;
					card.SetPosition(slot_width + x_offset + card.Slip + card.Slip, x_offset + card.Slip + card.Slip, -1);
					this.up_stack.Add(card);
					this.cards.Add(card);
				}
			}

			RefreshZOrder();

			// redraw the board
			this.DrawStaticBoard();

			// force redraw
			this.Invalidate();
		}


		private void handle_left_mouse_button_down(System.Windows.Forms.MouseEventArgs e)
		{
			Card top = null, card;
			int x1, y1, x2, y2, i;

			try
			{
				// The scan below keeps the last card hit. Cards are drawn in list order (see
				// RefreshZOrder and DrawStaticBoard), so the last hit is the one drawn on top.
				top = null;

				undo_delta_x = undo_delta_y = 0;

				last_mouse_x = e.X;
				last_mouse_y = e.Y;

				// check to see if the down stack is clicked
				if( down_stack.HitTest(e.X, e.Y) == true )
				{
					DrawCards();
					return;
				}
				
				// check to see if the down stack doily is clicked
				// and the up stack is no empty
				if( down_stack_doily.HitTest(e.X, e.Y) == true &&
					!up_stack.Empty )
				{
					// The down-stack doily is only reachable here when the stock is empty. The
					// whole up stack is then turned face down and moved back onto the stock.
					bFirstDraw = true;

					// move the up stack to the down stack
					while( !up_stack.Empty )
					{
						card = up_stack.NextCard();
						this.cards.Remove(card);
						card.FaceDown = true;
						card.SetPosition(x_offset, x_offset, -1);
						this.down_stack.Add(card);
						this.cards.Add(card);
					}

					RefreshZOrder();

					// redraw the board
					this.DrawStaticBoard();

					// force redraw
					this.Invalidate();

					return;
				}
				
				// find the first (top) card that matches the position
				foreach( Card card_in_cards in cards ) if( card_in_cards.HitTest(e.X, e.Y) == true ) top = card_in_cards;

				// find where the card is queryed from and get the x, y values
				if( top != null )
				{
					// if the card is face down see if it can be clicked
					if( top.FaceDown == true )
					{
						// A face-down card is turned only if it is the top of a play stack. Each
						// turn is scored.
						foreach( Stack play_stack_find_top in play_stack )
						{
							if( play_stack_find_top.TopCard == top )
							{
								game_score.CardTurned();
								top.Flip();
								break;
							}
						}

						// only let face down cards be clicked in peek mode or
						// with rules not enforced
						if( top.FaceDown == true
							&& (bRulesEnforced || bPeekMode) )
						{
							// only flip the card if peeking is on
							if( bPeekMode )
							{
								// handle the peek mode
								this.peeking = true;
								// The card is only peeked at. It is turned back and repositioned
								// on mouse up, and no cards are held meanwhile.
								this.peek_card = top;

								// flip the card and update the position
								top.Flip();
								top.SetPosition(top.pos_x + top.Slip, top.pos_y - 2 * top.Slip, top.z_order);

								// redraw the board
								this.DrawStaticBoard();

								// force redraw
								this.Invalidate();
							}

							// onluy flip the card no matter what rule mode we are in
							return;
						}
					}
					
					// With rules on, only the top card of a suit stack or of the up stack may be
					// picked up. Any face-up card in a play stack may be picked up along with the
					// cards lying on it.
					if( bRulesEnforced == true )
					{
						foreach( Stack suit_stack_find_top in suit_stack )
						{
							if( suit_stack_find_top.Contains(top) == true &&
								suit_stack_find_top.TopCard != top )
							{
								return;
							}
						}

						if( up_stack.Contains(top) == true &&
							up_stack.TopCard != top )
						{
							return;
						}
					}

					foreach( Stack suit_stack_join in suit_stack )
					{
						// These origin flags choose which score entry a later drop on a play stack
						// records. They are cleared on every mouse up.
						if( suit_stack_join.Contains(top) == true ) bOriginSuitStack = true;
					}

					if( up_stack.Contains(top) == true ) bOriginUpStack = true;

					held_cards.Add(top);

					// make sure to gather up the other cards that are on top of these cards
					foreach( Card card_check in cards )
					{
						// A card joins the held set if it lies on top of any card already held.
						// The cards list is in z order, so one pass also picks up chains: a card
						// on top of a card that was itself just added.
						if( card_check != top )
						{
							foreach( Card card_held in held_cards )
							{
								if( card_check.OnTopOf(card_held) == true )
								{
									held_cards.Add(card_check);
									break;
								}
							}
						}
					}

					// initial boundaries should just be the selected card
					x1 = top.pos_x; y1 = top.pos_y;
					x2 = top.pos_x + top.Width; y2 = top.pos_y + top.Height;

					// remove all the held cards from the cards
					foreach( Card card_find_boundary in held_cards )
					{
						// This takes each held card out of the cards list and out of its stack.
						// undo_from_stack ends up as the stack of the last held card, and a
						// refused drop sends the whole set back there.
						RemoveFromAllStacks(card_find_boundary);

						// determine the boundaries of the image
						x1 = System.Math.Min(x1, card_find_boundary.pos_x); y1 = System.Math.Min(y1, card_find_boundary.pos_y);
						x2 = System.Math.Max(x2, card_find_boundary.pos_x + card_find_boundary.Width); y2 = System.Math.Max(y2, card_find_boundary.pos_y + card_find_boundary.Height);
					}
					last_image_x = x1; last_image_y = y1;

					// set all the cards' zorder values
					for (i=0;i<cards.Count;i++) ((Card) cards[i]).z_order = i + 1;
					// Cards left on the board get z orders 1..n and the held cards n+1 onward, so
					// the held set stays above everything else.
					for (i=0;i<held_cards.Count;i++) ((Card) held_cards[i]).z_order = cards.Count + i + 1;

					// handle a double click to put the card on the suit stack
					if( held_cards.Count == 1 && e.Clicks > 1 )
					{
						// On a double click, a single face-up card goes to the first suit stack
						// that takes it. Clearing held_cards skips the drag image and leaves
						// nothing to drop.
						card = (Card) held_cards[0];

						// see if this card is a face up card
						if( card.FaceDown == false )
						{
							if( card.Rank == 1 )
							{
								for (i=0;i<4;i++)
								{
									if( suit_stack[i].Empty == true )
									{
										game_score.CardToSuit();

										bOriginUpStack = bOriginSuitStack = false;
										card.SetPosition(suit_stack_doily[i].pos_x, suit_stack_doily[i].pos_y, -1);
										suit_stack[i].Add(card);
										cards.Add(card);
										held_cards.Clear();
										break;
									}
								}
							}
							else
							{
								Card top_suit;

								for (i=0;i<4;i++)
								{
									// only consider non empty stacks
									top_suit = suit_stack[i].TopCard;
									if( top_suit != null )
									{
										// if the rank are the same 1 apart and the suits are the same then add it
										if( top_suit is Diamond && card is Diamond && top_suit.Rank == card.Rank - 1 )
										{
											game_score.CardToSuit();

											bOriginUpStack = bOriginSuitStack = false;
											card.SetPosition(suit_stack_doily[i].pos_x, suit_stack_doily[i].pos_y, -1);
											suit_stack[i].Add(card);
											cards.Add(card);
											held_cards.Clear();
											break;
										}

										// taking the path of fewer if statements privides a large speed boost
										// at the cost of much source code bloat
										if( top_suit is Heart && card is Heart && top_suit.Rank == card.Rank - 1 )
										{
											game_score.CardToSuit();

											bOriginUpStack = bOriginSuitStack = false;
											card.SetPosition(suit_stack_doily[i].pos_x, suit_stack_doily[i].pos_y, -1);
											suit_stack[i].Add(card);
											cards.Add(card);
											held_cards.Clear();
											break;
										}

										if( top_suit is Club && card is Club && top_suit.Rank == card.Rank - 1 )
										{
											game_score.CardToSuit();
											
											bOriginUpStack = bOriginSuitStack = false;
											card.SetPosition(suit_stack_doily[i].pos_x, suit_stack_doily[i].pos_y, -1);
											suit_stack[i].Add(card);
											cards.Add(card);
											held_cards.Clear();
											break;
										}

										if( top_suit is Spade && card is Spade && top_suit.Rank == card.Rank - 1 )
										{
											game_score.CardToSuit();
											
											bOriginUpStack = bOriginSuitStack = false;
											card.SetPosition(suit_stack_doily[i].pos_x, suit_stack_doily[i].pos_y, -1);
											suit_stack[i].Add(card);
											cards.Add(card);
											held_cards.Clear();
											break;
										}
									}
								}
							}
						}
					}

					// redraw the board
					this.DrawStaticBoard();

					if( held_cards.Count > 0 )
					{
						game_score.Start();
						// The drag image spans the bounding box of every held card. It is filled
						// with magenta, and that colour is then made transparent, so any magenta
						// pixel in a card face would also vanish while dragging.
						Graphics form_graphics = this.CreateGraphics();
						this.held_image = new Bitmap(x2 - x1, y2 - y1, form_graphics);
						form_graphics.Dispose();
						Graphics g = Graphics.FromImage(this.held_image);
						g.Clear(Color.Magenta);
						// Offsetting by (-x1, -y1) moves board coordinates into the image. For
						// example, with the box starting at (130, 225), a card at (130, 240) is
						// drawn at (0, 15).
						foreach( Card card_in_image in held_cards ) card_in_image.DrawOffset(g, -x1, -y1);
						((Bitmap) this.held_image).MakeTransparent(Color.Magenta);
						g.Dispose();
						g = null;
					}

					// force redraw
					this.Invalidate();
				}
			}
			catch( System.OutOfMemoryException )
			{
				if( held_image != null ) held_image.Dispose();
				held_image = null;

				if( held_cards != null )
				{
					// Held cards were already taken out of the cards list. They are put back so
					// they are still drawn, and the memory message is shown at most once per run.
					foreach( Card c in held_cards ) if( !cards.Contains(c) ) cards.Add(c);
					RefreshZOrder();
					held_cards.Clear();
				}

				if( !bOutOfMemoryMessageShown )
				{
					MessageBox.Show("The system was unable to allocate enough memory to complete the action you clicked on.  It is recommended that you exit the game and start over.");
					bOutOfMemoryMessageShown = true;
				}
			}
			catch( Exception )
			{
			}
		}

		private void handle_right_mouse_button_down(System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				// Right-click flipping of any card is allowed only while rules are off.
				if( bRulesEnforced == true ) return;

				Card top = null;

				// find the first (top) card that matches the position
				foreach( Card card_in_cards in cards ) if( card_in_cards.HitTest(e.X, e.Y) == true ) top = card_in_cards;
				
				if( top != null )
				{
					game_score.Start();

					top.Flip();

					// redraw the board
					this.DrawStaticBoard();

					// force redraw
					this.Invalidate();
				}
			}
			catch( Exception )
			{
			}
		}

		private void MainForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// After a win, any click stops the animation and deals a new game instead of acting on
			// the board.
			if( bFinished == true )
			{
				if( finished_animation_timer.Enabled == true ) finished_animation_timer.Stop();
				Deal();
				return;
			}

			switch( e.Button )
			{
				case MouseButtons.Left: handle_left_mouse_button_down(e); break;
				case MouseButtons.Right: handle_right_mouse_button_down(e); break;
			}
		}

		private void MainForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Card refused_card;
			bool bReturnRefusedCards;

			try
			{
				// Refused cards go back only when rules are enforced. With rules off, cards
				// dropped away from every pile stay where they land: they are in no stack but are
				// still drawn.
				bReturnRefusedCards = this.bRulesEnforced;

				// handle the peek mode
				if( peeking )
				{
					// flip the card and update the position
					peek_card.Flip();
					// This undoes the peek offset applied on mouse down: +Slip in x and -2 * Slip
					// in y. The two must stay mirrored or the card drifts on each peek.
					peek_card.SetPosition(peek_card.pos_x - peek_card.Slip, peek_card.pos_y + 2 * peek_card.Slip, peek_card.z_order);

					peeking = false;

					// redraw the board
					DrawStaticBoard();

					// force redraw
					this.Invalidate();

					return;
				}

				if( held_cards.Count > 0 )
				{
					// The drop target is judged by the first held card, which is the one that was
					// clicked. The rest were gathered because they lie on top of it.
					refused_card = (Card) held_cards[0];
					// && binds tighter than ||, so this reads: on the down stack, or on its doily
					// while the down stack is empty. The same pattern is used for the other piles
					// below.
					if( refused_card.OnTopOf(down_stack) || down_stack.Empty == true && refused_card.OnTopOf(this.down_stack_doily))
					{
						if( bRulesEnforced == false )
						{
							bReturnRefusedCards = false;	// no refusing cards if bRulesEnforced == false
							// With rules off, cards dropped on the stock are pushed back face
							// down. They are pushed from the last held card to the first.
							for (int i=held_cards.Count-1;i>=0;i--)
							{
								Card c = (Card) held_cards[i];
								c.FaceDown = true;
								c.SetPosition(x_offset, x_offset, -1);
								this.down_stack.Add(c);
							}
						}
					}
					else if( refused_card.OnTopOf(up_stack) || up_stack.Empty == true && refused_card.OnTopOf(this.up_stack_doily) )
					{
						if( bRulesEnforced == false )
						{
							bReturnRefusedCards = false;	// no refusing cards if bRulesEnforced == false
							foreach( Card c in held_cards )
							{
								game_score.PlayToDraw();
								c.FaceDown = false;
								if( menuItem_AutoAlign.Checked )
								{
									if( menuItem_DrawOne.Checked )
									{
										c.Up3Pos = 0;
										c.SetPosition(slot_width + x_offset, x_offset, -1);
									}
									else
									{
										// In draw-three mode each dropped card sits one Slip
										// further along than the current top. For example, if the
										// top card is at Up3Pos 1, the new card is placed at 2 *
										// Slip.
										c.Up3Pos = this.up_stack.TopCard != null ? this.up_stack.TopCard.Up3Pos + 1 : 0;
										c.SetPosition(slot_width + x_offset + c.Slip * c.Up3Pos, x_offset + c.Slip * c.Up3Pos, -1);
									}
								}
								this.up_stack.Add(c);
							}
						}
					}
					else
					{
						// Once the drop lands on any suit stack, even a refused one, the play
						// stacks are not tried.
						bool suit_stack_hit = false;

						for( int i=0;i<4;i++)
						{
							if( refused_card.OnTopOf(suit_stack[i]) || suit_stack[i].Empty == true && refused_card.OnTopOf(this.suit_stack_doily[i]) )
							{
								suit_stack_hit = true;

								// This refuses unless exactly one card is dropped and it either
								// follows the top card in the same suit, one rank higher, or is an
								// ace on an empty stack. Empty is tested first, so TopCard is
								// never read on an empty stack.
								if( bRulesEnforced == true &&
									(
									held_cards.Count != 1 ||
									(
									suit_stack[i].Empty ||
									!Card.SuitsMatch(refused_card, suit_stack[i].TopCard) ||
									refused_card.Rank != suit_stack[i].TopCard.Rank + 1
									) &&
									(
									refused_card.Rank != 1 ||
									!suit_stack[i].Empty
									)
									) )
								{
									break;		// only allow one card at a time for the suit stacks
								}

								bReturnRefusedCards = false;
								foreach( Card c in held_cards )
								{
									game_score.CardToSuit();
									c.FaceDown = false;
									suit_stack[i].Add(c);
									if( menuItem_AutoAlign.Checked ) c.SetPosition(suit_stack_doily[i].pos_x, suit_stack_doily[i].pos_y, -1);
								}
								break;
							}
						}

						// the play stacks are only checked when the cards were not dropped on a suit stack
						if( !suit_stack_hit )
						{
							for( int i=0;i<7;i++)
							{
								if( refused_card.OnTopOf(play_stack[i]) || play_stack[i].Empty == true && refused_card.OnTopOf(this.play_stack_doily[i]) )
								{
									// This refuses a face-down card, and also any card that
									// neither goes one rank lower on an opposite suit nor is a
									// king on an empty stack.
									if( bRulesEnforced == true &&
										(
										refused_card.FaceDown == true ||
										(
										play_stack[i].Empty ||
										!Card.SuitsOpposite(refused_card, play_stack[i].TopCard) ||
										refused_card.Rank != play_stack[i].TopCard.Rank - 1
										) &&
										(
										refused_card.Rank != 13 ||
										!play_stack[i].Empty
										)
										) )
									{
										break;
									}

									bReturnRefusedCards = false;
									foreach( Card c in held_cards )
									{
										if( bOriginUpStack == true ) game_score.DrawToPlay();
										if( bOriginSuitStack == true ) game_score.SuitToPlay();

										// handle auto alignment of cards
										if( menuItem_AutoAlign.Checked == true )
										{
											if( play_stack[i].Empty == true ) c.SetPosition(play_stack_doily[i].pos_x, play_stack_doily[i].pos_y, -1);
											else
											{
												// A card placed on a face-down top is offset by
												// x_offset. On a face-up top it is offset by Slip
												// plus half of Slip, so face-up cards fan out
												// further.
												if( play_stack[i].TopCard.FaceDown == true ) c.SetPosition(play_stack[i].TopCard.pos_x, play_stack[i].TopCard.pos_y + x_offset, -1);
												else c.SetPosition(play_stack[i].TopCard.pos_x, play_stack[i].TopCard.pos_y + play_stack[i].TopCard.Slip + play_stack[i].TopCard.Slip / 2, -1);
											}
										}
										play_stack[i].Add(c);
									}
									break;
								}
							}
						}
					}
				}

	
				bOriginUpStack = false;
				bOriginSuitStack = false;

				// move any cards back to their previous stack
				foreach( Card c in held_cards ) cards.Add(c);
				if( bReturnRefusedCards )
				{
					foreach( Card c in held_cards )
					{
						c.Move(undo_delta_x, undo_delta_y);
						// undo_delta holds the negated drag distance, so Move returns each card to
						// where it was picked up.
						if( undo_from_stack != null ) undo_from_stack.Add(c);
					}
				}
			}
			catch( System.OutOfMemoryException )
			{
				foreach( Card c in held_cards ) cards.Add(c);

				if( !bOutOfMemoryMessageShown )
				{
					MessageBox.Show("The system was unable to allocate enough memory to complete the action you clicked on.  It is recommended that you exit the game and start over.");
					bOutOfMemoryMessageShown = true;
				}
			}

			// This runs after both the normal path and the out-of-memory path, so z orders match
			// the list again before the held set is cleared.
			RefreshZOrder();

			// clear the held cards
			held_cards.Clear();
			if( held_image != null ) held_image.Dispose();
			held_image = null;

			// redraw the board
			this.DrawStaticBoard();

			// The win check must come first. If it finds a win, StopTimer stops the play timers
			// before CheckForAutoFinish can start the finishing timer.
			CheckForGameFinished();
			CheckForAutoFinish();

			// repaint
			this.Invalidate();
		}

		private void MainForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( held_cards.Count > 0 )
			{
				foreach( Card card in held_cards ) card.Move(e.X - last_mouse_x, e.Y - last_mouse_y);

				// Each delta is subtracted here so that the running sum undoes the drag. For
				// example, a drag of 30 right and 20 down leaves (-30, -20).
				undo_delta_x -= e.X - last_mouse_x;
				undo_delta_y -= e.Y - last_mouse_y;

				last_image_x += e.X - last_mouse_x;
				last_image_y += e.Y - last_mouse_y;

				last_mouse_x = e.X;
				last_mouse_y = e.Y;

				// repaint
				this.Invalidate();
			}
		}

		private void MainForm_Resize(object sender, System.EventArgs e)
		{
			// Only the buffers are dropped here. Card sizes change only through FitToWindow.
			if( canvas != null ) canvas.Dispose();
			canvas = null;

			if( static_image != null ) static_image.Dispose();
			static_image = null;
		}

		private void DrawStaticBoard()
		{
			try
			{
				// The board may be drawn before the first paint. In that case the bitmap is
				// created here at the current client size.
				if( this.static_image == null ) static_image = new Bitmap(ClientSize.Width, ClientSize.Height);
				Graphics g = Graphics.FromImage(this.static_image);
				g.Clear(Color.DarkGreen);
				g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
				// The logo fills the band between the suit row and the play row, starting half a
				// slot right of the first suit stack. For example, with a 105 x 150 card it is 378
				// wide and 225 - 10 - 150 = 65 tall.
				if( logo != null ) g.DrawImage(logo, suit_stack_doily[0].pos_x + slot_width / 2, suit_stack_doily[0].pos_y + suit_stack_doily[0].Height - suit_stack_doily[0].Height / 20, slot_width * 3, y_offset - suit_stack_doily[0].pos_y - suit_stack_doily[0].Height);
				foreach( Card d in doilies ) d.Draw(g);
				// Cards are drawn in list order, so later cards cover earlier ones.
				foreach( Card c in cards ) c.Draw(g);
				g.Dispose();
				g = null;
			}
			catch( OutOfMemoryException )
			{
				if( !bOutOfMemoryMessageShown )
				{
					MessageBox.Show("The system was not able to allocate enough memory to draw the board and the cards.  It is recommended that you exit and restart the game.");
					bOutOfMemoryMessageShown = true;
				}
			}
			catch
			{
			}

		}

		private void Deal()
		{
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

			try
			{
				bFinished = false;

				// stop the stats timer
				StopTimer();

				// remove everything
				cards.Clear();
				held_cards.Clear();
				suit_stack[0].Clear();
				suit_stack[1].Clear();
				suit_stack[2].Clear();
				suit_stack[3].Clear();
				down_stack.Clear();
				up_stack.Clear();
				for (int i=0;i<7;i++) play_stack[i].Clear();

				// shuffle the deck
				deck.Shuffle();

				// Deal assumes the deck was just shuffled and that NextCard returns null once it
				// is exhausted, which ends the stock loop.
				Card card;
				int count = 1;
				// Row i deals one card to each column from i to 6, and only the first card of each
				// row is turned face up. Column j therefore ends with j + 1 cards and a face-up
				// top, for 28 cards in all.
				for (int i=0;i<7;i++)
				{
					bool first_card_flipped = true;

					for (int j=i;j<7;j++)
					{
						card = deck.NextCard();
						if( first_card_flipped == true )
						{
							card.FaceDown = false;
							first_card_flipped = false;
						}
						// Each row steps down by x_offset. count gives the dealt cards z orders 1
						// to 28, and the stock continues from 29.
						card.SetPosition(x_offset + slot_width * j, y_offset + x_offset * i, count);
						cards.Add(card);
						play_stack[j].Add(card);
						++count;
					}
				}

				// move the rest of the cards into the down stack
				card = deck.NextCard();
				while( card != null )
				{
					card.SetPosition(x_offset, x_offset, count);		// put at the top of the z_order
					down_stack.Add(card);
					cards.Add(card);
					++count;
					card = deck.NextCard();
				}

				// draw the board
				DrawStaticBoard();

				// stop the load card timer if it is running
				if( load_card_timer.Enabled == true) load_card_timer.Stop();

				// create the load card enumerator
				load_card_enumerator = deck.GetEnumerator();

				// start the load card timer
				load_card_timer.Start();
			}
			catch( System.OutOfMemoryException )
			{
				if( !bOutOfMemoryMessageShown )
				{
					MessageBox.Show("The system was unable to allocate enough memory to deal the deck of cards.  You can try exiting other running applications to free some resources.  It is recommended that you exit the game and start again.");
					bOutOfMemoryMessageShown = true;
				}
			}

			this.Cursor = System.Windows.Forms.Cursors.Default;

			// repaint
			this.Invalidate();
		}

		private void menuItem_Deal_Click(object sender, System.EventArgs e)
		{
			Deal();
		}

		/// <summary>
		/// z_order is the 1-based index in the cards list. Hit testing and drawing both rely on
		/// list order matching z order.
		/// </summary>
		private void RefreshZOrder()
		{
			int i = 1;
			foreach( Card card in cards ) { card.z_order = i; ++i; }
		}

		private void RemoveFromAllStacks(Card card)
		{
			// undo_from_stack stays null if the card is in no stack. Every stack is searched, so
			// the last match wins.
			undo_from_stack = null;

			if( cards.Contains(card) == true ) cards.Remove(card);

			if( down_stack.Contains(card) == true )
			{
				undo_from_stack = down_stack;
				down_stack.Remove(card);
			}

			if( up_stack.Contains(card) == true )
			{
				undo_from_stack = up_stack;
				up_stack.Remove(card);
			}

			for (int i=0;i<4;i++)
			{
				if( suit_stack[i].Contains(card) == true )
				{
					undo_from_stack = suit_stack[i];
					suit_stack[i].Remove(card);
				}
			}

			for (int i=0;i<7;i++)
			{
				if( play_stack[i].Contains(card) == true )
				{
					undo_from_stack = play_stack[i];
					play_stack[i].Remove(card);
				}
			}
		}

		private void menuItem_AutoAlign_Click(object sender, System.EventArgs e)
		{
			this.menuItem_AutoAlign.Checked = !this.menuItem_AutoAlign.Checked;
		}

		private void menuItem_Choose_deck_Click(object sender, System.EventArgs e)
		{
			try
			{
				Card card = this.deck.TopCard;

				// Face-down images are loaded once through any card and then cached. The chosen
				// index is kept so the chooser opens at the current back.
				if( face_down_cards == null )
				{
					this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
					face_down_cards = card.GetFaceDownCards();
					this.Cursor = System.Windows.Forms.Cursors.Default;
				}

				if( face_down_cards == null || face_down_cards.Length < 1 ) MessageBox.Show("No background images available");
				else
				{
					back_image_chooser chooser = new back_image_chooser(face_down_cards, face_down_card_index);
					// set the background picture for the cards
					if( chooser.ShowDialog() == DialogResult.OK )
					{
						face_down_card_index = chooser.index;
						card.SetFaceDownCard(chooser.index);
					}
					DrawStaticBoard();
					this.Invalidate();
				}
			}
			catch( System.OutOfMemoryException )
			{
				MessageBox.Show("The system was not able to allocate enough memory to choose a new face down card image.");
			}
		}

		private void menuItem_DrawThree_Click(object sender, System.EventArgs e)
		{
			if( !this.menuItem_DrawThree.Checked )
			{
				this.menuItem_QuickDraw1or3.Text = "Draw: 3";
				this.menuItem_DrawThree.Checked = true;
				this.menuItem_DrawOne.Checked = false;

				Card card = this.up_stack_doily;
				up_stack_doily = new Face_up_three_stack_doily();	// create a new draw three up stack
				// The replacement doily gets the current card size and the old position before it
				// takes the old one's place in the draw list. Cards already on the up stack are
				// not rearranged.
				this.up_stack_doily.Resize(this.deck.CardWidth, this.deck.CardHeight);
				up_stack_doily.SetPosition(card.pos_x, card.pos_y, 0);
				this.doilies.Remove(card);
				this.doilies.Add(this.up_stack_doily);
				this.DrawStaticBoard();

				// force redraw
				this.Invalidate();
			}
		}

		private void menuItem_DrawOne_Click(object sender, System.EventArgs e)
		{
			if( !this.menuItem_DrawOne.Checked )
			{
				this.menuItem_QuickDraw1or3.Text = "Draw: 1";
				this.menuItem_DrawOne.Checked = true;
				this.menuItem_DrawThree.Checked = false;

				Card card = this.up_stack_doily;
				up_stack_doily = new Face_up_stack_doily();		// create a new draw one stack doily
				this.up_stack_doily.Resize(this.deck.CardWidth, this.deck.CardHeight);
				up_stack_doily.SetPosition(card.pos_x, card.pos_y, 0);
				this.doilies.Remove(card);
				this.doilies.Add(this.up_stack_doily);
				this.DrawStaticBoard();

				// force redraw
				this.Invalidate();
			}
		}

		/// <summary>
		/// One card image is created per tick, every 250 ms, so a 52-card deck takes about 13
		/// seconds. Deal restarts the enumerator each time.
		/// </summary>
		private void load_card_timer_Tick(object sender, System.EventArgs e)
		{
			if( this.load_card_enumerator.MoveNext() == true )
			{
				// the first time that CreateCard is called the bitmap is resized to the appropriate
				// card size
				((Card) this.load_card_enumerator.Current).CreateCard();
			}
			else load_card_timer.Stop();
		}

		private void menuItem_AutoFinish_Click(object sender, System.EventArgs e)
		{
			this.menuItem_AutoFinish.Checked = !this.menuItem_AutoFinish.Checked;
		}

		private void CheckForAutoFinish()
		{
            bool should_end;

            // This also runs while the one-second auto player is active, even if Auto Finish is
            // off in the menu.
            if( menuItem_AutoFinish.Checked == true || auto_play_timer.Enabled == true )
			{
				// Finishing starts only when the stock and up stack are empty and no card anywhere
				// is face down. Both auto players are stopped so their moves cannot interleave
				// with the finishing moves.
				if( this.down_stack.Empty == true && this.up_stack.Empty == true )
				{
					// make sure there are not face down cards
					should_end = true;
					foreach( Card card in deck ) if( card.FaceDown == true ) should_end = false;
					if( should_end == true )
					{
						this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
						if( auto_play_timer.Enabled == true ) auto_play_timer.Stop();
						if( auto_play2_timer.Enabled == true )
						{
							flying_cards = null;
							auto_play2_timer.Stop();
						}
						this.auto_finish_timer.Start();
					}
				}
			}
		}

		private void CheckForGameFinished()
		{
			// The game is won when the suit stacks hold every card in the deck. The elapsed
			// seconds feed the time bonus.
			if( suit_stack[0].Count + suit_stack[1].Count + suit_stack[2].Count + suit_stack[3].Count == deck.Count )
			{
				StopTimer();

				// update the score with the time
				game_score.Bonus((int) (DateTime.Now - game_time_start).TotalSeconds);

				// update the time and score
				statusBarPanel_Score.Text = string.Format("score: {0}", game_score.Score);
				
				bFinished = true;
				Card[] cards_array = new Card[52];
				int i = 0;
				foreach( Card c in cards ) { cards_array[i] = c; ++i; }
				fa = new Finished_animation(canvas, cards_array);
				finished_animation_timer.Start();
			}
		}

		/// <summary>
		/// Each tick moves the lowest-ranked card not yet on a suit stack, so ranks go up in order.
		/// Ties go to the card met first in the deck. The interval is left at the Timer default of
		/// 100 ms.
		/// </summary>
		private void auto_finish_timer_Tick(object sender, System.EventArgs e)
		{
			Card card = null;

			foreach( Card c in deck )
			{
				if( !suit_stack[0].Contains(c) &&
					!suit_stack[1].Contains(c) &&
					!suit_stack[2].Contains(c) &&
					!suit_stack[3].Contains(c) )
				{
					if( card == null ) card = c;
					else if( c.Rank < card.Rank ) card = c;
				}
			}

			// if no cards then we are finished
			if( card == null )
			{
				// stop the timer
				this.Cursor = System.Windows.Forms.Cursors.Default;
				this.auto_finish_timer.Stop();
				CheckForGameFinished();
			}
			else
			{
				// remove the card from all stacks and place it on the suit stack
				RemoveFromAllStacks(card);
				cards.Add(card);

				bool moved = false;

				// find the suit stack for the lowest card
				if( card.Rank == 1 )
				{
					for (int i=0;i<4;i++)
					{
						if( suit_stack[i].Empty == true )
						{
							card.SetPosition(suit_stack_doily[i].pos_x, suit_stack_doily[i].pos_y, -1);
							suit_stack[i].Add(card);
							moved = true;
							break;
						}
					}
				}
				else
				{
					Card top_suit;
					for (int i=0;i<4;i++)
					{
						// only consider non empty stacks
						top_suit = suit_stack[i].TopCard;
						if( top_suit != null )
						{
							// if the rank are the same 1 apart and the suits are the same then add it
							if( top_suit is Diamond && card is Diamond && top_suit.Rank == card.Rank - 1 )
							{
								card.SetPosition(suit_stack_doily[i].pos_x, suit_stack_doily[i].pos_y, -1);
								suit_stack[i].Add(card);
								moved = true;
								break;
							}
							// taking the path of fewer if statements privides a large speed boost
							// at the cost of much source code bloat
							if( top_suit is Heart && card is Heart && top_suit.Rank == card.Rank - 1 )
							{
								card.SetPosition(suit_stack_doily[i].pos_x, suit_stack_doily[i].pos_y, -1);
								suit_stack[i].Add(card);
								moved = true;
								break;
							}
							if( top_suit is Club && card is Club && top_suit.Rank == card.Rank - 1 )
							{
								card.SetPosition(suit_stack_doily[i].pos_x, suit_stack_doily[i].pos_y, -1);
								suit_stack[i].Add(card);
								moved = true;
								break;
							}
							if( top_suit is Spade && card is Spade && top_suit.Rank == card.Rank - 1 )
							{
								card.SetPosition(suit_stack_doily[i].pos_x, suit_stack_doily[i].pos_y, -1);
								suit_stack[i].Add(card);
								moved = true;
								break;
							}
						}
					}
				}

				// put the card on a random suit stack if it cannot be stacked
				if( moved == false )
				{
					// just to differentiate where it goes
					Random r = new Random();
					// This is reached only when no suit stack takes the card. The stack is then
					// picked at random.
					int location = r.Next(4);
					card.SetPosition(suit_stack_doily[location].pos_x, suit_stack_doily[location].pos_y, -1);
					suit_stack[location].Add(card);
				}

				// redraw the board
				DrawStaticBoard();

				// force redraw
				this.Invalidate();
			}
		}

		private void menuItem_View_status_Click(object sender, System.EventArgs e)
		{
			this.menuItem_View_status.Checked = !this.menuItem_View_status.Checked;
			if( this.menuItem_View_status.Checked == true ) this.statusBar.Show();
			else this.statusBar.Hide();
		}

		private void game_timer_Tick(object sender, System.EventArgs e)
		{
			// update the time and update the score
			TimeSpan span = DateTime.Now - game_time_start;
			game_score.Duration((int) span.TotalSeconds);

			statusBarPanel_Score.Text = string.Format("score: {0}", game_score.Score);
			// Hours is the hour component of the span, so it restarts after 24 hours. For example,
			// 3725 seconds shows as 01:02:05.
			statusBarPanel_Time.Text = string.Format("time: {0}:{1}:{2}", span.Hours.ToString("00"), span.Minutes.ToString("00"), span.Seconds.ToString("00"));
		}

		private void ToggleRulesEnforced()
		{
			this.menuItem_Rules_enforced.Checked = !this.menuItem_Rules_enforced.Checked;
			this.bRulesEnforced = this.menuItem_Rules_enforced.Checked;
			if( this.menuItem_Rules_enforced.Checked ) this.menuItem_QuickRules.Text = "&Rules: ON";
			else this.menuItem_QuickRules.Text = "&Rules: OFF";

			// update the logo to either have the bottom off or not
			try
			{
				// logo2 is used only when rules are on and peek mode is off. The same choice is
				// made in the constructor and in TogglePeekMode. If a resource fails to load, no
				// logo is drawn.
				if( this.menuItem_Rules_enforced.Checked == true && this.bPeekMode == false )
					this.logo = new System.Drawing.Bitmap(typeof(MainForm), "logo2.gif");
				else this.logo = new System.Drawing.Bitmap(typeof(MainForm), "logo.gif");
			}
			catch
			{
				this.logo = null;
			}

			this.DrawStaticBoard();
			this.Invalidate();
		}

		private void menuItem_Rules_enforced_Click(object sender, System.EventArgs e)
		{
			ToggleRulesEnforced();
		}

		private void TogglePeekMode()
		{
			this.menuItem_Rules_peek.Checked = !this.menuItem_Rules_peek.Checked;
			this.bPeekMode = this.menuItem_Rules_peek.Checked;
			if( this.menuItem_Rules_peek.Checked ) this.menuItem_QuickPeekMode.Text = "&Peek mode: ON";
			else this.menuItem_QuickPeekMode.Text = "&Peek mode: OFF";

			// update the logo to either have the bottom off or not
			try
			{
				if( this.menuItem_Rules_enforced.Checked == true && this.bPeekMode == false )
					this.logo = new System.Drawing.Bitmap(typeof(MainForm), "logo2.gif");
				else this.logo = new System.Drawing.Bitmap(typeof(MainForm), "logo.gif");
			}
			catch
			{
				this.logo = null;
			}

			this.DrawStaticBoard();
			this.Invalidate();
		}

		private void menuItem_Rules_peek_Click(object sender, System.EventArgs e)
		{
			TogglePeekMode();
		}

		private void FitToWindow()
		{
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

			try
			{
				int width, height;

				// Width * 5 / 42 makes seven slots of 6/5 card width span the client area, and the
				// height keeps a 7:10 ratio. For example, 840 pixels gives a 100 x 142 card.
				width = this.ClientSize.Width * 5 / 42;
				height = width * 10 / 7;

				if( width > 0 && height > 0 )
				{
					// The ratios are taken before ResizeCards changes deck.CardWidth and
					// CardHeight. ResizeToCardSize then scales every card position by them.
					last_percent_x_resize = (double) width / (double) deck.CardWidth;
					last_percent_y_resize = (double) height / (double) deck.CardHeight;
					deck.ResizeCards(width, height);
					ResizeToCardSize();
				}
			}
			catch( System.OutOfMemoryException )
			{
				MessageBox.Show("The system was not able to allocate enough memory to resize the cards.");
			}

			this.DrawStaticBoard();
			this.Invalidate();

			this.Cursor = System.Windows.Forms.Cursors.Default;
		}

		private void menuItem_Fit_to_window_Click(object sender, System.EventArgs e)
		{
			FitToWindow();
		}

		private void menuItem_About_Click(object sender, System.EventArgs e)
		{
			try
			{
				about a = new about();
				a.ShowDialog();
			}
			catch
			{
				MessageBox.Show("Error: unable to show the Help/About window");
			}
		}

		private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.settings.CardWidth = deck.CardWidth;
			this.settings.CardHeight = deck.CardHeight;
			this.settings.Width = this.Bounds.Width + settings_size_difference.Width;
			this.settings.Height = this.Bounds.Height + settings_size_difference.Height;

			this.settings.Maximized = (WindowState == FormWindowState.Maximized);

			this.settings.FaceDownImage = Card.BackgroundName;

			this.settings.bEnforceRules = this.bRulesEnforced;
			this.settings.bPeekMode = this.bPeekMode;

			this.settings.bAutoAlign = this.menuItem_AutoAlign.Checked;
			this.settings.bAutoFinish = this.menuItem_AutoFinish.Checked;
			this.settings.DrawCount = menuItem_DrawThree.Checked ? 3 : 1;

			this.settings.x = this.Bounds.X;
			this.settings.y = this.Bounds.Y;
			this.settings.bViewStatus = this.menuItem_View_status.Checked;

			this.settings.Save();
		}

		/// <summary>
		/// This records how far the form's size differs from the stored size. Closing adds the
		/// difference back, so the size written out matches what was read.
		/// </summary>
		private void MainForm_Load(object sender, System.EventArgs e)
		{
			// if we are not maximized then compensate for the sticking out menu bar on the right side of the screen
			if( WindowState != FormWindowState.Maximized ) settings_size_difference = new Size(this.settings.Width, this.settings.Height) - new Size(this.Width, this.Height);
			else settings_size_difference = new Size(0, 0);
		}

		private void menuItem_QuickDeal_Click(object sender, System.EventArgs e)
		{
			Deal();
		}

		private void menuItem_QuickResize_Click(object sender, System.EventArgs e)
		{
			FitToWindow();
		}

		private void menuItem_QuickPeekMode_Click(object sender, System.EventArgs e)
		{
			TogglePeekMode();
		}

		private void menuItem_QuickRules_Click(object sender, System.EventArgs e)
		{
			ToggleRulesEnforced();
		}

		private void menuItem_QuickDraw1or3_Click(object sender, System.EventArgs e)
		{
			if( this.menuItem_DrawOne.Checked )
			{
				this.menuItem_QuickDraw1or3.Text = "Draw: 3";
				this.menuItem_DrawThree.Checked = true;
				this.menuItem_DrawOne.Checked = false;

				Card card = this.up_stack_doily;
				up_stack_doily = new Face_up_three_stack_doily();	// create a new draw three up stack
				this.up_stack_doily.Resize(this.deck.CardWidth, this.deck.CardHeight);
				up_stack_doily.SetPosition(card.pos_x, card.pos_y, 0);
				this.doilies.Remove(card);
				this.doilies.Add(this.up_stack_doily);
				this.DrawStaticBoard();

				// force redraw
				this.Invalidate();
			}
			else
			{
				this.menuItem_QuickDraw1or3.Text = "Draw: 1";
				this.menuItem_DrawOne.Checked = true;
				this.menuItem_DrawThree.Checked = false;

				Card card = this.up_stack_doily;
				up_stack_doily = new Face_up_stack_doily();		// create a new draw one stack doily
				this.up_stack_doily.Resize(this.deck.CardWidth, this.deck.CardHeight);
				up_stack_doily.SetPosition(card.pos_x, card.pos_y, 0);
				this.doilies.Remove(card);
				this.doilies.Add(this.up_stack_doily);
				this.DrawStaticBoard();

				// force redraw
				this.Invalidate();
			}
		}

		private void finished_animation_timer_Tick(object sender, System.EventArgs e)
		{
			if( fa.NextAnimation() == false ) finished_animation_timer.Stop();
			DrawStaticBoard();
			this.Invalidate();
		}

		/// <summary>
		/// One move per tick, every second, in this priority: move a face-up run between play
		/// stacks, then play the up-stack top card to a play stack or suit stack, then a play-stack
		/// top card to a suit stack. After that, if moved_once is set, the run move is tried again.
		/// If the stock is empty it is recycled or the game redealt; otherwise cards are drawn.
		/// </summary>
		private void auto_play_timer_Tick(object sender, System.EventArgs e)
		{
			ArrayList pending_stack = new ArrayList();
			bool moved_once = false;
            bool face_down_found;
            Stack move_to_stack = null;
            int move_to = 0;

			// first try to move down the play stacks but only make one move at a time
			// first lets move stacks on stacks

			foreach( Stack play_stack_temp in play_stack )
			{
				face_down_found = false;
				foreach( Card card in play_stack_temp )
				{
					// face_down_found becomes true once a face-down card has been seen in this stack.
					// The first face-up card after it is the base of the run that may move.
					if( card.FaceDown == true ) face_down_found = true;
					// moved_once is set by a face-up king that has face-down cards under it, and
					// also by a king on top of the up stack. Once set, it lets runs with nothing
					// face down under them be considered too.
					if( card.FaceDown == false && card.Rank == 13 && face_down_found ) moved_once = true;

					// only the first face up card of the stack is considered
					if( card.FaceDown == false && (face_down_found || moved_once) )
					{
						for( int container = 0; container < play_stack.Length; container++ )
						{
							Stack play_stack_find_match = play_stack[container];
							// make sure that the stack is not the one that we are considering moving
							if( play_stack_find_match != play_stack_temp )
							{
								// look for a matching or an empty stack
								if( play_stack_find_match.Empty == false &&
									play_stack_find_match.TopCard.FaceDown == false &&
									Card.SuitsOpposite(card, play_stack_find_match.TopCard) == true &&
									card.Rank == play_stack_find_match.TopCard.Rank - 1)
								{
									// found a match
									move_to_stack = play_stack_find_match;
									move_to = container;
									break;
								}
								else if( play_stack_find_match.Empty == true && card.Rank == 13 )
								{
									// A king goes to an empty stack only if face-down cards lie
									// under it. This keeps a king that is already at the bottom
									// from moving between empty columns forever.
									if( face_down_found )
									{
										// found a match
										move_to_stack = play_stack_find_match;
										move_to = container;
										break;
									}
								}
							}
						}
						// Only the first face-up card of each stack is tested as the base of a
						// run.
						break;
					}
				}

				// stack was found that we should move to move along the transaction
				if( move_to_stack != null )
				{
					// remove all the cards from the stack and put the other stack
					// with a new z order
					foreach( Card card in play_stack_temp ) if( !card.FaceDown ) pending_stack.Add(card);
					// Each card is placed relative to the destination's new top. Because Add
					// changes TopCard, the run cascades down one card at a time.
					foreach( Card card in pending_stack )
					{
						RemoveFromAllStacks(card);
						if( move_to_stack.Empty == true ) card.SetPosition(play_stack_doily[move_to].pos_x, play_stack_doily[move_to].pos_y, -1);
						else card.SetPosition(play_stack[move_to].TopCard.pos_x, play_stack[move_to].TopCard.pos_y + play_stack[move_to].TopCard.Slip + play_stack[move_to].TopCard.Slip / 2, -1);
						move_to_stack.Add(card);
						cards.Add(card);
					}
					// Moving the run exposes a face-down card, which is turned up and scored.
					if( play_stack_temp.Empty == false && play_stack_temp.TopCard.FaceDown == true )
					{
						game_score.CardTurned();
						play_stack_temp.TopCard.FaceDown = false;
					}
					pending_stack.Clear();

					RefreshZOrder();

					// redraw the board
					this.DrawStaticBoard();

					CheckForGameFinished();
					CheckForAutoFinish();

					// force redraw
					this.Invalidate();

					bAutoPlayMoved = true;

					return;
				}
			}

			// lets pile the draw stack after in case no stack movement can be made
			if( up_stack.Empty == false )
			{
				Card card = up_stack.TopCard;

				// A king waiting on the up stack sets moved_once so that the second run pass,
				// further down, is tried.
				if( card.Rank == 13 ) moved_once = true;

				// find match
				for( int container = 0; container < play_stack.Length; container++ )
				{
					Stack play_stack_find_match = play_stack[container];

					// look for empty stacks and the right color and rank
					if( play_stack_find_match.Empty == false &&
						play_stack_find_match.TopCard.FaceDown == false &&
						Card.SuitsOpposite(card, play_stack_find_match.TopCard) == true &&
						card.Rank == play_stack_find_match.TopCard.Rank - 1)
					{
						// remove the card from the draw pile and put in on the stack
						RemoveFromAllStacks(card);
						card.SetPosition(play_stack_find_match.TopCard.pos_x, play_stack_find_match.TopCard.pos_y + play_stack_find_match.TopCard.Slip + play_stack_find_match.TopCard.Slip / 2, -1);
						play_stack_find_match.Add(card);
						cards.Add(card);

						RefreshZOrder();

						// redraw the board
						this.DrawStaticBoard();

						CheckForGameFinished();
						CheckForAutoFinish();

						// force redraw
						this.Invalidate();

						bAutoPlayMoved = true;

						game_score.DrawToPlay();

						return;
					}
					else if( play_stack_find_match.Empty == true && card.Rank == 13 )
					{
						// remove the card from the draw pile and put in on the stack
						RemoveFromAllStacks(card);
						card.SetPosition(play_stack_doily[container].pos_x, play_stack_doily[container].pos_y, -1);
						play_stack_find_match.Add(card);
						cards.Add(card);

						RefreshZOrder();

						// redraw the board
						this.DrawStaticBoard();

						CheckForGameFinished();
						CheckForAutoFinish();

						// force redraw
						this.Invalidate();

						bAutoPlayMoved = true;

						game_score.DrawToPlay();

						return;
					}
				}

				// try to put the draw card on one of the suit stacks
				for (int i=0;i<4;i++)
				{
					// The condition is either an ace on an empty suit stack, or the same suit
					// exactly one rank above the top card.
					if( card.Rank == 1 && suit_stack[i].Empty == true ||
						suit_stack[i].Empty == false && Card.SuitsMatch(suit_stack[i].TopCard, card) && suit_stack[i].TopCard.Rank == card.Rank - 1 )
					{
						// remove the card from the draw pile and put in on the suit stack
						RemoveFromAllStacks(card);
						card.SetPosition(suit_stack_doily[i].pos_x, suit_stack_doily[i].pos_y, -1);
						suit_stack[i].Add(card);
						cards.Add(card);

						RefreshZOrder();

						// redraw the board
						this.DrawStaticBoard();

						game_score.CardToSuit();
						CheckForGameFinished();
						CheckForAutoFinish();

						// force redraw
						this.Invalidate();

						bAutoPlayMoved = true;

						return;
					}
				}
			}
			
			// after the single stack moves have been ruled out then look for more complex situations
			//  find the suit stack to hold the card
			//	also while doing this loop check for Aces and see if there is an open stack to move it to
			Card top;
			for (int i=0;i<7;i++)
			{
				if( play_stack[i].Empty == false )
				{
					// determine what to do with the card
					if( play_stack[i].TopCard.Rank == 1 )
					{
						for (int j=0;j<4;j++)
						{
							// only consider empty stacks
							if( suit_stack[j].Empty == true )
							{
								// remove the top card and put it in one of the suit stacks
								top = play_stack[i].TopCard;
								RemoveFromAllStacks(top);
								if( play_stack[i].Empty == false && play_stack[i].TopCard.FaceDown == true )
								{
									game_score.CardTurned();
									play_stack[i].TopCard.FaceDown = false;
								}
								top.SetPosition(suit_stack_doily[j].pos_x, suit_stack_doily[j].pos_y, -1);
								suit_stack[j].Add(top);
								cards.Add(top);

								RefreshZOrder();

								// redraw the board
								this.DrawStaticBoard();

								game_score.CardToSuit();
								CheckForGameFinished();
								CheckForAutoFinish();

								// force redraw
								this.Invalidate();

								bAutoPlayMoved = true;

								return;
							}
						}
					}
					else
					{
						foreach( Stack suit_stack_find_match in suit_stack )
						{
							// only consider non empty stacks
							if( suit_stack_find_match.Empty == false &&
								Card.SuitsMatch(play_stack[i].TopCard, suit_stack_find_match.TopCard) &&
								play_stack[i].TopCard.Rank == suit_stack_find_match.TopCard.Rank + 1)
							{
								// remove the top card and put it in one of the suit stacks
								top = play_stack[i].TopCard;
								RemoveFromAllStacks(top);
								if( play_stack[i].Empty == false && play_stack[i].TopCard.FaceDown == true )
								{
									game_score.CardTurned();
									play_stack[i].TopCard.FaceDown = false;
								}
								top.SetPosition(suit_stack_find_match.TopCard.pos_x, suit_stack_find_match.TopCard.pos_y, -1);
								suit_stack_find_match.Add(top);
								cards.Add(top);

								RefreshZOrder();

								// redraw the board
								this.DrawStaticBoard();

								game_score.CardToSuit();
								CheckForGameFinished();
								CheckForAutoFinish();

								// force redraw
								this.Invalidate();

								bAutoPlayMoved = true;

								return;
							}
						}
					}
				}
			}

			// if there is one or or more kings on the board then pile cards onto them
			// this move will have priority so that the draw stack will not be shuffled
			// before this and as a result nothing is done
			if( moved_once == true )
			{
				face_down_found = false;
				move_to_stack = null;
				move_to = 0;
				foreach( Stack play_stack_temp in play_stack )
				{
					face_down_found = false;
					foreach( Card card in play_stack_temp )
					{
						if( card.FaceDown == true ) face_down_found = true;
						if( card.FaceDown == false && card.Rank == 13 && face_down_found ) moved_once = true;

						// only the first face up card of the stack is considered
						if( card.FaceDown == false && (face_down_found || moved_once) )
						{
							for( int container = 0; container < play_stack.Length; container++ )
							{
								Stack play_stack_find_match = play_stack[container];
								// make sure that the stack is not the one that we are considering moving
								if( play_stack_find_match != play_stack_temp )
								{
									// look for a matching or an empty stack
									if( play_stack_find_match.Empty == false &&
										play_stack_find_match.TopCard.FaceDown == false &&
										Card.SuitsOpposite(card, play_stack_find_match.TopCard) == true &&
										card.Rank == play_stack_find_match.TopCard.Rank - 1)
									{
										// found a match
										move_to_stack = play_stack_find_match;
										move_to = container;
										break;
									}
									else if( play_stack_find_match.Empty == true && card.Rank == 13 )
									{
										if( face_down_found )
										{
											// found a match
											move_to_stack = play_stack_find_match;
											move_to = container;
											break;
										}
									}
								}
							}
							break;
						}
					}

					// stack was found that we should move to move along the transaction
					if( move_to_stack != null )
					{
						// remove all the cards from the stack and put the other stack
						// with a new z order
						foreach( Card card in play_stack_temp ) if( !card.FaceDown ) pending_stack.Add(card);
						foreach( Card card in pending_stack )
						{
							RemoveFromAllStacks(card);
							if( move_to_stack.Empty == true ) card.SetPosition(play_stack_doily[move_to].pos_x, play_stack_doily[move_to].pos_y, -1);
							else card.SetPosition(play_stack[move_to].TopCard.pos_x, play_stack[move_to].TopCard.pos_y + play_stack[move_to].TopCard.Slip + play_stack[move_to].TopCard.Slip / 2, -1);
							move_to_stack.Add(card);
							cards.Add(card);
						}
						if( play_stack_temp.Empty == false && play_stack_temp.TopCard.FaceDown == true )
						{
							game_score.CardTurned();
							play_stack_temp.TopCard.FaceDown = false;
						}
						pending_stack.Clear();

						RefreshZOrder();

						// redraw the board
						this.DrawStaticBoard();

						CheckForGameFinished();
						CheckForAutoFinish();

						// force redraw
						this.Invalidate();

						bAutoPlayMoved = true;

						return;
					}
				}
			}

			// down here the stack has to be piled
			if( down_stack.Empty == true )
			{
				// shuffle cards if no move has been made, otherwise reset the current stacks
				if( bAutoPlayMoved == false )
				{
					// an error can occur when generating random cards becuase the storage file
					// that is used to hold the image names has been corrupted
					try
					{
						// if a move has not been made attempt to shuffle the cards and deal it again
						Random rand = new Random();
						// If a whole pass through the stock produced no move, the game is treated
						// as stuck and redealt with a random card back.
						face_down_card_index = rand.Next(0, Card.BackgroundNames.Length);
						deck.TopCard.SetFaceDownCard(face_down_card_index);
					}
					catch
					{
					}

					// deal the cards
					Deal();
					// Deal calls StopTimer, which halts this timer, so it is started again below.
					bAutoPlayMoved = false;

					// start the timer if it is not already
					if( auto_play_timer.Enabled == false ) auto_play_timer.Start();
				}
				else
				{
					// reset the current stacks
					bAutoPlayMoved = false;
					// A move was made during this pass, so the up stack is recycled for another
					// pass and the move flag is cleared.
					if( up_stack.Empty == false )
					{
						bFirstDraw = true;

						// move the up stack to the down stack
						while( !up_stack.Empty )
						{
							Card card = up_stack.NextCard();
							this.cards.Remove(card);
							card.FaceDown = true;
							card.SetPosition(x_offset, x_offset, -1);
							this.down_stack.Add(card);
							this.cards.Add(card);
						}

						RefreshZOrder();

						// redraw the board
						this.DrawStaticBoard();

						// force redraw
						this.Invalidate();

						return;
					}
				}
			}

			// if all else fails just draw from the stack
			DrawCards();
		}

		private void menuItem_AutoPlay_Click(object sender, System.EventArgs e)
		{
			// If a game is already being played automatically, or has just been won, it is redealt
			// before play starts again.
			if( bUseAdvancedAutoPlay )
			{
				if( auto_play2_timer.Enabled == true || bFinished == true )
				{
					if( finished_animation_timer.Enabled == true ) finished_animation_timer.Stop();
					if( auto_play2_timer.Enabled == true )
					{
						flying_cards = null;
						auto_play2_timer.Stop();
					}
					Deal();
					bAutoPlayMoved = false;
				}
				auto_play2_timer.Start();
			}
			else
			{
				if( auto_play_timer.Enabled == true || bFinished == true )
				{
					if( finished_animation_timer.Enabled == true ) finished_animation_timer.Stop();
					if( auto_play_timer.Enabled == true ) auto_play_timer.Stop();
					Deal();
					bAutoPlayMoved = false;
				}
				auto_play_timer.Start();
			}
		}

		/// <summary>
		/// This follows the same move priority as auto_play_timer_Tick. The difference is that
		/// moved cards fly to their places: stacks change at once, but no new move is chosen until
		/// the flight ends.
		/// </summary>
		private void auto_play2_timer_Tick(object sender, System.EventArgs e)
		{
			// move a certain amount of pixels until another card is needed to be moved
			if( flying_cards != null )
			{
				// While cards are flying, each tick only advances the animation and redraws.
				if( flying_cards.MoveNext() == false ) flying_cards = null;

				// redraw the board
				DrawStaticBoard();

				// force redraw
				this.Invalidate();

				return;
			}

			// signals that no moves should be made
			if( delay_count > 0 )
			{
				// A pause after drawing or recycling. Ten ticks at the Timer default of 100 ms is
				// about a second.
				delay_count--;
				return;
			}

			// works exactly like the old AutoPlay except run to
			// completion (pixel by pixel)

			ArrayList pending_stack = new ArrayList();
			bool moved_once = false;
			bool face_down_found;
			Stack move_to_stack = null;
			int move_to = 0;

			foreach( Stack play_stack_temp in play_stack )
			{
				face_down_found = false;
				foreach( Card card in play_stack_temp )
				{
					if( card.FaceDown == true ) face_down_found = true;
					if( card.FaceDown == false && card.Rank == 13 && face_down_found ) moved_once = true;

					// only the first face up card of the stack is considered
					if( card.FaceDown == false && (face_down_found || moved_once) )
					{
						for( int container = 0; container < play_stack.Length; container++ )
						{
							Stack play_stack_find_match = play_stack[container];
							// make sure that the stack is not the one that we are considering moving
							if( play_stack_find_match != play_stack_temp )
							{
								// look for a matching or an empty stack
								if( play_stack_find_match.Empty == false &&
									play_stack_find_match.TopCard.FaceDown == false &&
									Card.SuitsOpposite(card, play_stack_find_match.TopCard) == true &&
									card.Rank == play_stack_find_match.TopCard.Rank - 1)
								{
									// found a match
									move_to_stack = play_stack_find_match;
									move_to = container;
									break;
								}
								else if( play_stack_find_match.Empty == true && card.Rank == 13 )
								{
									if( face_down_found )
									{
										// found a match
										move_to_stack = play_stack_find_match;
										move_to = container;
										break;
									}
								}
							}
						}
						break;
					}
				}

				// stack was found that we should move to move along the transaction
				if( move_to_stack != null )
				{
					// The targets are worked out from last_x and last_y rather than TopCard.pos_x.
					// The card just added is still at its old place while it flies, so its
					// position cannot be used.
					flying_cards = new FlyingCards();

					// remove all the cards from the stack and put the other stack
					// with a new z order
					foreach( Card card in play_stack_temp ) if( !card.FaceDown ) pending_stack.Add(card);
					int last_x = 0, last_y = 0;
					foreach( Card card in pending_stack )
					{
						RemoveFromAllStacks(card);
						if( move_to_stack.Empty == true )
						{
							flying_cards.Add(new FlyingCard(card, play_stack_doily[move_to].pos_x, play_stack_doily[move_to].pos_y));
							last_x = play_stack_doily[move_to].pos_x; last_y = play_stack_doily[move_to].pos_y;
						}
						else
						{
							// last_x being non-zero marks that one card of the run has already
							// been placed. This relies on column x positions never being 0, which
							// holds while x_offset is at least 1, that is, for cards 10 or more
							// pixels wide.
							if( last_x != 0 )
							{
								flying_cards.Add(new FlyingCard(card, last_x, last_y + play_stack[move_to].TopCard.Slip + play_stack[move_to].TopCard.Slip / 2));
								last_y = last_y + play_stack[move_to].TopCard.Slip + play_stack[move_to].TopCard.Slip / 2;
							}
							else
							{
								flying_cards.Add(new FlyingCard(card, play_stack[move_to].TopCard.pos_x, play_stack[move_to].TopCard.pos_y + play_stack[move_to].TopCard.Slip + play_stack[move_to].TopCard.Slip / 2));
								last_x = play_stack[move_to].TopCard.pos_x; last_y = play_stack[move_to].TopCard.pos_y + play_stack[move_to].TopCard.Slip + play_stack[move_to].TopCard.Slip / 2;
							}
						}
						move_to_stack.Add(card);
						cards.Add(card);
					}
					if( play_stack_temp.Empty == false && play_stack_temp.TopCard.FaceDown == true )
					{
						game_score.CardTurned();
						play_stack_temp.TopCard.FaceDown = false;
					}
					pending_stack.Clear();

					RefreshZOrder();

					// redraw the board
					this.DrawStaticBoard();

					CheckForGameFinished();
					CheckForAutoFinish();

					// force redraw
					this.Invalidate();

					bAutoPlayMoved = true;

					return;
				}
			}

			if( up_stack.Empty == false )
			{
				Card card = up_stack.TopCard;

				if( card.Rank == 13 ) moved_once = true;

				// find match
				for( int container = 0; container < play_stack.Length; container++ )
				{
					Stack play_stack_find_match = play_stack[container];

					// look for empty stacks and the right color and rank
					if( play_stack_find_match.Empty == false &&
						play_stack_find_match.TopCard.FaceDown == false &&
						Card.SuitsOpposite(card, play_stack_find_match.TopCard) == true &&
						card.Rank == play_stack_find_match.TopCard.Rank - 1)
					{
						// remove the card from the draw pile and put in on the stack
						flying_cards = new FlyingCards();
						RemoveFromAllStacks(card);
						FlyingCard last_card = new FlyingCard(card, play_stack_find_match.TopCard.pos_x, play_stack_find_match.TopCard.pos_y + play_stack_find_match.TopCard.Slip + play_stack_find_match.TopCard.Slip / 2);
						flying_cards.Add(last_card);
						play_stack_find_match.Add(card);
						cards.Add(card);

						RefreshZOrder();

						// redraw the board
						this.DrawStaticBoard();

						CheckForGameFinished();
						CheckForAutoFinish();

						// force redraw
						this.Invalidate();

						bAutoPlayMoved = true;

						game_score.DrawToPlay();

						return;
					}
					else if( play_stack_find_match.Empty == true && card.Rank == 13 )
					{
						// remove the card from the draw pile and put in on the stack
						flying_cards = new FlyingCards();
						RemoveFromAllStacks(card);
						flying_cards.Add(new FlyingCard(card, play_stack_doily[container].pos_x, play_stack_doily[container].pos_y));
						play_stack_find_match.Add(card);
						cards.Add(card);

						RefreshZOrder();

						// redraw the board
						this.DrawStaticBoard();

						CheckForGameFinished();
						CheckForAutoFinish();

						// force redraw
						this.Invalidate();

						bAutoPlayMoved = true;

						game_score.DrawToPlay();

						return;
					}
				}

				// try to put the draw card on one of the suit stacks
				for (int i=0;i<4;i++)
				{
					if( card.Rank == 1 && suit_stack[i].Empty == true ||
						suit_stack[i].Empty == false && Card.SuitsMatch(suit_stack[i].TopCard, card) && suit_stack[i].TopCard.Rank == card.Rank - 1 )
					{
						// remove the card from the draw pile and put in on the suit stack
						flying_cards = new FlyingCards();
						RemoveFromAllStacks(card);
						flying_cards.Add(new FlyingCard(card, suit_stack_doily[i].pos_x, suit_stack_doily[i].pos_y));
						suit_stack[i].Add(card);
						cards.Add(card);

						RefreshZOrder();

						// redraw the board
						this.DrawStaticBoard();

						game_score.CardToSuit();
						CheckForGameFinished();
						CheckForAutoFinish();

						// force redraw
						this.Invalidate();

						bAutoPlayMoved = true;

						return;
					}
				}
			}

			Card top;
			for (int i=0;i<7;i++)
			{
				if( play_stack[i].Empty == false )
				{
					// determine what to do with the card
					if( play_stack[i].TopCard.Rank == 1 )
					{
						for (int j=0;j<4;j++)
						{
							// only consider empty stacks
							if( suit_stack[j].Empty == true )
							{
								// remove the top card and put it in one of the suit stacks
								top = play_stack[i].TopCard;
								RemoveFromAllStacks(top);
								if( play_stack[i].Empty == false && play_stack[i].TopCard.FaceDown == true )
								{
									game_score.CardTurned();
									play_stack[i].TopCard.FaceDown = false;
								}
								flying_cards = new FlyingCards();
								flying_cards.Add(new FlyingCard(top, suit_stack_doily[j].pos_x, suit_stack_doily[j].pos_y));
								suit_stack[j].Add(top);
								cards.Add(top);

								RefreshZOrder();

								// redraw the board
								this.DrawStaticBoard();

								game_score.CardToSuit();
								CheckForGameFinished();
								CheckForAutoFinish();

								// force redraw
								this.Invalidate();

								bAutoPlayMoved = true;

								return;
							}
						}
					}
					else
					{
						foreach( Stack suit_stack_find_match in suit_stack )
						{
							// only consider non empty stacks
							if( suit_stack_find_match.Empty == false &&
								Card.SuitsMatch(play_stack[i].TopCard, suit_stack_find_match.TopCard) &&
								play_stack[i].TopCard.Rank == suit_stack_find_match.TopCard.Rank + 1)
							{
								// remove the top card and put it in one of the suit stacks
								top = play_stack[i].TopCard;
								RemoveFromAllStacks(top);
								if( play_stack[i].Empty == false && play_stack[i].TopCard.FaceDown == true )
								{
									game_score.CardTurned();
									play_stack[i].TopCard.FaceDown = false;
								}
								flying_cards = new FlyingCards();
								flying_cards.Add(new FlyingCard(top, suit_stack_find_match.TopCard.pos_x, suit_stack_find_match.TopCard.pos_y));
								suit_stack_find_match.Add(top);
								cards.Add(top);

								RefreshZOrder();

								// redraw the board
								this.DrawStaticBoard();

								game_score.CardToSuit();
								CheckForGameFinished();
								CheckForAutoFinish();

								// force redraw
								this.Invalidate();

								bAutoPlayMoved = true;

								return;
							}
						}
					}
				}
			}

			if( moved_once == true )
			{
				face_down_found = false;
				move_to_stack = null;
				move_to = 0;
				foreach( Stack play_stack_temp in play_stack )
				{
					face_down_found = false;
					foreach( Card card in play_stack_temp )
					{
						if( card.FaceDown == true ) face_down_found = true;
						if( card.FaceDown == false && card.Rank == 13 && face_down_found ) moved_once = true;

						// only the first face up card of the stack is considered
						if( card.FaceDown == false && (face_down_found || moved_once) )
						{
							for( int container = 0; container < play_stack.Length; container++ )
							{
								Stack play_stack_find_match = play_stack[container];
								// make sure that the stack is not the one that we are considering moving
								if( play_stack_find_match != play_stack_temp )
								{
									// look for a matching or an empty stack
									if( play_stack_find_match.Empty == false &&
										play_stack_find_match.TopCard.FaceDown == false &&
										Card.SuitsOpposite(card, play_stack_find_match.TopCard) == true &&
										card.Rank == play_stack_find_match.TopCard.Rank - 1)
									{
										// found a match
										move_to_stack = play_stack_find_match;
										move_to = container;
										break;
									}
									else if( play_stack_find_match.Empty == true && card.Rank == 13 )
									{
										if( face_down_found )
										{
											// found a match
											move_to_stack = play_stack_find_match;
											move_to = container;
											break;
										}
									}
								}
							}
							break;
						}
					}

					// stack was found that we should move to move along the transaction
					if( move_to_stack != null )
					{
						flying_cards = new FlyingCards();

						// remove all the cards from the stack and put the other stack
						// with a new z order
						foreach( Card card in play_stack_temp ) if( !card.FaceDown ) pending_stack.Add(card);
						int last_x = 0, last_y = 0;
						foreach( Card card in pending_stack )
						{
							RemoveFromAllStacks(card);
							if( move_to_stack.Empty == true )
							{
								flying_cards.Add(new FlyingCard(card, play_stack_doily[move_to].pos_x, play_stack_doily[move_to].pos_y));
								last_x = play_stack_doily[move_to].pos_x; last_y = play_stack_doily[move_to].pos_y;
							}
							else
							{
								if( last_x != 0 )
								{
									flying_cards.Add(new FlyingCard(card, last_x, last_y + play_stack[move_to].TopCard.Slip + play_stack[move_to].TopCard.Slip / 2));
									last_y = last_y + play_stack[move_to].TopCard.Slip + play_stack[move_to].TopCard.Slip / 2;
								}
								else
								{
									flying_cards.Add(new FlyingCard(card, play_stack[move_to].TopCard.pos_x, play_stack[move_to].TopCard.pos_y + play_stack[move_to].TopCard.Slip + play_stack[move_to].TopCard.Slip / 2));
									last_x = play_stack[move_to].TopCard.pos_x; last_y = play_stack[move_to].TopCard.pos_y + play_stack[move_to].TopCard.Slip + play_stack[move_to].TopCard.Slip / 2;
								}
							}
							move_to_stack.Add(card);
							cards.Add(card);
						}
						if( play_stack_temp.Empty == false && play_stack_temp.TopCard.FaceDown == true )
						{
							game_score.CardTurned();
							play_stack_temp.TopCard.FaceDown = false;
						}
						pending_stack.Clear();

						RefreshZOrder();

						// redraw the board
						this.DrawStaticBoard();

						CheckForGameFinished();
						CheckForAutoFinish();

						// force redraw
						this.Invalidate();

						bAutoPlayMoved = true;

						return;
					}
				}
			}

			if( down_stack.Empty == true )
			{
				// shuffle cards if no move has been made, otherwise reset the current stacks
				if( bAutoPlayMoved == false )
				{
					try
					{
						// if a move has not been made attempt to shuffle the cards and deal it again
						Random rand = new Random();
						face_down_card_index = rand.Next(0, Card.BackgroundNames.Length);
						deck.TopCard.SetFaceDownCard(face_down_card_index);
					}
					catch
					{
					}

					// deal the cards
					Deal();
					bAutoPlayMoved = false;

					// start the timer if it is not already
					if( auto_play2_timer.Enabled == false ) auto_play2_timer.Start();
				}
				else
				{
					// reset the current stacks
					bAutoPlayMoved = false;
					if( up_stack.Empty == false )
					{
						// The recycle is followed by the same ten-tick pause as a draw.
						delay_count = 10;

						bFirstDraw = true;

						// move the up stack to the down stack
						while( !up_stack.Empty )
						{
							Card card = up_stack.NextCard();
							this.cards.Remove(card);
							card.FaceDown = true;
							card.SetPosition(x_offset, x_offset, -1);
							this.down_stack.Add(card);
							this.cards.Add(card);
						}

						RefreshZOrder();

						// redraw the board
						this.DrawStaticBoard();

						// force redraw
						this.Invalidate();

						return;
					}
				}
			}

			// if all else fails just draw from the stack
			delay_count = 10;
			// This follows the ten-tick pause set just above it, so drawn cards stay visible for
			// about a second before the next move.
			DrawCards();
		}
	}
}
