/*
 * Runs a Tron light-cycle game in the Small Basic graphics window: menu screens built from shapes
 * and buttons, a grid round where a cyan player and a yellow computer each leave a trail of walls,
 * and a ten-entry high-score table kept in a text file. Every method shares the static Primitive
 * fields below, and the strings "True" and "False" serve as booleans. _Main sets things up,
 * attaches three event handlers, then polls play_game and calls play once per tick while it is
 * "True". The handlers change flags and swap screens, and play moves both riders and checks the
 * "Grid" array. A crash calls game_over, whose buttons lead to restart, the title menu or
 * quitting.
 */
using Microsoft.SmallBasic.Library;
using Microsoft.SmallBasic.Library.Internal;

internal sealed class _SmallBasicProgram
{
	/// <summary>
	/// Copy of GraphicsWindow.LastKey that play takes each tick once first_go is "False". Only the
	/// four arrow names are copied on into direction.
	/// </summary>
	private static Primitive key;
	
	/// <summary>
	/// Play Again button made by game_over. button_clicked compares Controls.LastClickedButton with
	/// this name to start a new round through restart.
	/// </summary>
	private static Primitive restart_button;
	
	/// <summary>
	/// Holds one line of the high-score file while high_score_update moves entries down one rank.
	/// </summary>
	private static Primitive move_score;
	
	/// <summary>
	/// _Main's outer loop runs only while this is "False". init sets it to "False".
	/// </summary>
	private static Primitive game_stop;
	
	/// <summary>
	/// Drives _Main's inner loop, which calls play back to back while this is "True". game_over and
	/// pause_menu set it to "False". restart, Continue and the speed screen's Start Game set it to
	/// "True".
	/// </summary>
	private static Primitive play_game;
	
	/// <summary>
	/// Milliseconds play waits at the end of each tick, so a smaller value means a faster game: 150
	/// for Slow, 100 for Medium, 50 for Fast and 25 for Extreme.
	/// </summary>
	private static Primitive speed;
	
	/// <summary>
	/// Set to "True" by crash_detect just before it calls game_over. game_over reads it to decide
	/// who won the round and then sets it back to "False".
	/// </summary>
	private static Primitive player_crashed;
	
	/// <summary>
	/// Set to "True" by crash_detect_comp just before it calls game_over. game_over reads it after
	/// player_crashed and then clears it.
	/// </summary>
	private static Primitive computer_crashed;
	
	/// <summary>
	/// Stays "True" until an arrow key is pressed. While it is "True", play ignores LastKey, so the
	/// player keeps the starting direction, Left.
	/// </summary>
	private static Primitive first_go;
	
	/// <summary>
	/// Rounds won by the computer, shown in cscore_display. game_over adds one when the player
	/// crashes, and the high-score OK button resets it to 0.
	/// </summary>
	private static Primitive score_comp;
	
	/// <summary>
	/// Rounds won by the player, shown in pscore_display. game_over adds one when the computer
	/// crashes.
	/// </summary>
	private static Primitive score_player;
	
	/// <summary>
	/// Direction of the player's last accepted step, and "None" at the start of a round. play
	/// compares each request with it to refuse a direct reversal.
	/// </summary>
	private static Primitive last_input;
	
	/// <summary>
	/// Direction the player has asked for. It is "Left" at the start of a round and after that the
	/// last arrow name read from LastKey.
	/// </summary>
	private static Primitive direction;
	
	private static Primitive direction_comp;
	
	/// <summary>
	/// Counts the player's steps. play adds one per step, so a turbo tick adds two.
	/// </summary>
	private static Primitive move_no;
	
	/// <summary>
	/// Top-left pixel of the player's current 10-pixel cell. Together with player_y it forms the
	/// "x, y" key into "Grid".
	/// </summary>
	private static Primitive player_x;
	
	private static Primitive player_y;
	
	/// <summary>
	/// Top-left pixel of the computer's current cell, used with computer_y as its "Grid" key and as
	/// the start point for reading its neighbours.
	/// </summary>
	private static Primitive computer_x;
	
	private static Primitive computer_y;
	
	/// <summary>
	/// Window height. The grid's last row, the border and most menu positions are computed from it,
	/// for example gw_height / 2 = 372.5 as the vertical centre.
	/// </summary>
	private static Primitive gw_height;
	
	/// <summary>
	/// Window width. Columns, the top bar and menu positions are computed from it, for example
	/// gw_width / 2 = 500 as the horizontal centre.
	/// </summary>
	private static Primitive gw_width;
	
	/// <summary>
	/// "True" only while the speed screen is up. change_speed ignores clicks at other times, and
	/// the shared Back button uses this flag to tell the speed screen from the how-to-play screen.
	/// </summary>
	private static Primitive settings_shown;
	
	/// <summary>
	/// The four opacity fields are 100 for the chosen speed and 0 for the others, so together they
	/// record the choice. change_speed moves the 100 one step, restart turns it into speed and a
	/// top-bar label, and the speed screen uses them as label opacities.
	/// </summary>
	private static Primitive slow_opacity;
	
	private static Primitive medium_opacity;
	
	private static Primitive fast_opacity;
	
	private static Primitive extreme_opacity;
	
	/// <summary>
	/// "True" while a turbo boost runs. key_down sets it, and play clears it when turbo_timer
	/// reaches 0.
	/// </summary>
	private static Primitive turbo;
	
	/// <summary>
	/// Boosts left this round, 3 at the start. play subtracts one when a boost ends, and key_down
	/// refuses Space once this reaches 0.
	/// </summary>
	private static Primitive turbo_no;
	
	/// <summary>
	/// Ticks left in the running boost. It counts down from 10 to 0, then play ends the boost and
	/// sets it back to 10.
	/// </summary>
	private static Primitive turbo_timer;
	
	/// <summary>
	/// Steps the player still has to take in the current tick. play sets it and counts it down.
	/// </summary>
	private static Primitive turbo_run;
	
	/// <summary>
	/// Lets high_score_update write the new entry into one rank only. The method sets it back to
	/// "False" when it finishes.
	/// </summary>
	private static Primitive written;
	
	/// <summary>
	/// Points a round is worth at the chosen speed: 10, 20, 50 or 100 from Slow to Extreme.
	/// game_over adds it to score on a win and subtracts it on a loss.
	/// </summary>
	private static Primitive difficulty_bonus;
	
	/// <summary>
	/// Running points total, which can go below zero. The high-score screen shows it, and OK on the
	/// submit popup writes it to the table and then zeroes it.
	/// </summary>
	private static Primitive score;
	
	/// <summary>
	/// "True" while the pause panel is up. key_down uses it together with play_game to decide
	/// whether P pauses or resumes.
	/// </summary>
	private static Primitive pause;
	
	private static Primitive high_score_file;
	
	private static Primitive logo_path;
	
	/// <summary>
	/// Text shapes showing the two round counts in the top bar. game_over and restart make new
	/// shapes instead of changing the text of the old ones.
	/// </summary>
	private static Primitive cscore_display;
	
	private static Primitive pscore_display;
	
	/// <summary>
	/// The three "I" marks show the boosts left. key_down removes the rightmost mark still standing
	/// when a boost starts.
	/// </summary>
	private static Primitive turbo_1;
	
	private static Primitive turbo_2;
	
	private static Primitive turbo_3;
	
	/// <summary>
	/// Four speed labels stacked at the same spot in the top bar. Only the one for the chosen speed
	/// is shown.
	/// </summary>
	private static Primitive speed_slow;
	
	private static Primitive speed_medium;
	
	private static Primitive speed_fast;
	
	private static Primitive speed_extreme;
	
	/// <summary>
	/// Black cover drawn over the window while the grid is built, and removed once it is ready.
	/// </summary>
	private static Primitive loading_background;
	
	private static Primitive loading_text;
	
	private static Primitive tron_logo;
	
	/// <summary>
	/// Shared loop counter. It walks grid rows in init and restart, and ranks in high_score_update.
	/// Any method that uses it overwrites the last value.
	/// </summary>
	private static Primitive t;
	
	/// <summary>
	/// Shared loop counter for grid columns, the ten rank lines in button_clicked, and ranks in
	/// reset_scores and high_score_update.
	/// </summary>
	private static Primitive i;
	
	/// <summary>
	/// Black rectangle 100 pixels larger than the window in each direction. It hides the grid
	/// behind the menu screens until a handler removes it.
	/// </summary>
	private static Primitive title_background;
	
	private static Primitive start_game_button1;
	
	private static Primitive high_scores_button;
	
	private static Primitive how_to_play_button;
	
	private static Primitive quit_game_button;
	
	/// <summary>
	/// Back button shared by the speed screen and the how-to-play screen. Whichever screen was
	/// built last holds the name, and settings_shown tells the handler which items to remove.
	/// </summary>
	private static Primitive main_menu_button_2;
	
	private static Primitive speed_text;
	
	private static Primitive slower_arrow;
	
	private static Primitive faster_arrow;
	
	private static Primitive slow_speed_text;
	
	private static Primitive medium_speed_text;
	
	private static Primitive fast_speed_text;
	
	private static Primitive extreme_speed_text;
	
	private static Primitive start_game_button2;
	
	/// <summary>
	/// Box behind both the game-over panel and the pause panel. The two panels reuse this field and
	/// game_over_text, so the same removal code closes either one.
	/// </summary>
	private static Primitive restart_box;
	
	private static Primitive game_over_text;
	
	private static Primitive main_menu_button;
	
	private static Primitive continue_button;
	
	private static Primitive how_to_play_title;
	
	/// <summary>
	/// Array of the how-to-play screen's text shapes, keyed Moving, Turbo and Objective1 to
	/// Objective3, so handlers can remove them by key.
	/// </summary>
	private static Primitive how_to_play_text;
	
	private static Primitive start_game_button3;
	
	/// <summary>
	/// Array of the high-score screen's items: keys 1 to 10 for the rank lines, Title, Score, and
	/// the buttons Reset, Back and Submit.
	/// </summary>
	private static Primitive high_scores_text;
	
	private static Primitive submit_score;
	
	/// <summary>
	/// Black box behind the submit popup's name box, warning text and buttons.
	/// </summary>
	private static Primitive submit_popup;
	
	/// <summary>
	/// Array of the popup's text shapes, keyed Name, Warning1 and Warning2.
	/// </summary>
	private static Primitive submit_text;
	
	/// <summary>
	/// Text box where the name for the high-score entry is typed. high_score_update reads it when
	/// OK is clicked.
	/// </summary>
	private static Primitive name;
	
	private static Primitive cancel_submit_score;
	
	/// <summary>
	/// Loop counter for drawing the ten rank lines of the high-score screen.
	/// </summary>
	private static Primitive s;
	
	/// <summary>
	/// Grid values of the four cells next to the computer, read fresh each tick by computer. A
	/// neighbour counts as free only when its value is "Empty".
	/// </summary>
	private static Primitive up_free;
	
	private static Primitive down_free;
	
	private static Primitive left_free;
	
	private static Primitive right_free;
	
	/// <summary>
	/// Ratio |dy| / |dx| between the player and the computer, set to 0 when they share a column.
	/// computer tests it against the band between 0.57 and 1.76.
	/// </summary>
	private static Primitive angle;
	
	internal static void _Main()
	{
		SmallBasicApplication.BeginProgram();
		// init must run first, because it sets the state and builds the shapes and the "Grid"
		// array that every later method uses.
		_SmallBasicProgram.init();
		// The title menu is laid over the finished grid. play_game is still "False", so nothing
		// moves until a Start Game button is clicked.
		_SmallBasicProgram.startmenu();
		// The handlers are attached only after the screens exist, because they remove and compare
		// the shapes and buttons made above.
		GraphicsWindow.KeyDown += _SmallBasicProgram.key_down;
		Controls.ButtonClicked += _SmallBasicProgram.button_clicked;
		GraphicsWindow.MouseUp += _SmallBasicProgram.change_speed;
		// Polling loop. Event handlers only change flags and screens, and the game itself runs
		// from here.
		while (true) {
			if (!Primitive.ConvertToBoolean(_SmallBasicProgram.game_stop == (Primitive)"False")) {
				break;
			}
			// play_game is checked only between ticks, so a tick that ends the round still
			// finishes its computer move and its delay. Each play call waits speed milliseconds
			// itself, so this loop needs no delay of its own.
			while (true) {
				if (!Primitive.ConvertToBoolean(_SmallBasicProgram.play_game == (Primitive)"True")) {
					break;
				}
				_SmallBasicProgram.play();
			}
			// Short wait between checks while a menu or panel is up.
			Program.Delay((Primitive)10);
		}
		Program.End();
		TextWindow.PauseIfVisible();
		SmallBasicApplication.EndProgram();
	}
	
	internal static void init()
	{
		// restart sets the same starting values again for every later round, so a change to a
		// start position or a turbo count belongs in both places.
		_SmallBasicProgram.speed = (Primitive)100;
		_SmallBasicProgram.player_crashed = (Primitive)"False";
		_SmallBasicProgram.computer_crashed = (Primitive)"False";
		_SmallBasicProgram.play_game = (Primitive)"False";
		_SmallBasicProgram.game_stop = (Primitive)"False";
		_SmallBasicProgram.first_go = (Primitive)"True";
		_SmallBasicProgram.score_comp = (Primitive)0;
		_SmallBasicProgram.score_player = (Primitive)0;
		_SmallBasicProgram.last_input = (Primitive)"None";
		_SmallBasicProgram.direction = (Primitive)"Left";
		_SmallBasicProgram.direction_comp = (Primitive)1;
		_SmallBasicProgram.move_no = (Primitive)0;
		// The player and the computer start on the same row, 600 pixels apart. 375 lies on the
		// grid because rows start at 45 and 45 + 33 × 10 = 375.
		_SmallBasicProgram.player_x = (Primitive)800;
		_SmallBasicProgram.player_y = (Primitive)375;
		_SmallBasicProgram.computer_x = (Primitive)200;
		_SmallBasicProgram.computer_y = (Primitive)375;
		_SmallBasicProgram.gw_height = (Primitive)745;
		_SmallBasicProgram.gw_width = (Primitive)1000;
		_SmallBasicProgram.settings_shown = (Primitive)"False";
		_SmallBasicProgram.slow_opacity = (Primitive)0;
		_SmallBasicProgram.medium_opacity = (Primitive)0;
		_SmallBasicProgram.fast_opacity = (Primitive)0;
		_SmallBasicProgram.extreme_opacity = (Primitive)0;
		_SmallBasicProgram.turbo = (Primitive)"False";
		_SmallBasicProgram.turbo_no = (Primitive)3;
		_SmallBasicProgram.turbo_timer = (Primitive)10;
		_SmallBasicProgram.turbo_run = (Primitive)1;
		_SmallBasicProgram.written = (Primitive)"False";
		_SmallBasicProgram.difficulty_bonus = (Primitive)20;
		_SmallBasicProgram.score = (Primitive)0;
		_SmallBasicProgram.pause = (Primitive)"False";
		_SmallBasicProgram.high_score_file = (Primitive)"P:/High Scores.docx";
		_SmallBasicProgram.logo_path = (Primitive)"P:/Small Basic Programs/Tron/Tron Logo.png";
		GraphicsWindow.BackgroundColor = (Primitive)"Black";
		GraphicsWindow.Width = _SmallBasicProgram.gw_width;
		GraphicsWindow.Height = _SmallBasicProgram.gw_height;
		GraphicsWindow.Top = (Primitive)150;
		GraphicsWindow.Left = (Primitive)450;
		GraphicsWindow.Title = (Primitive)"Tron Game";
		GraphicsWindow.CanResize = (Primitive)"False";
		GraphicsWindow.PenWidth = (Primitive)10;
		GraphicsWindow.PenColor = (Primitive)"PaleTurquoise";
		// The 10-pixel PaleTurquoise frame runs from (5, 40) to (1005, 750), just outside the grid
		// cells, which start at x = 10 and y = 45.
		GraphicsWindow.DrawRectangle((Primitive)5, (Primitive)40, _SmallBasicProgram.gw_width, _SmallBasicProgram.gw_height - (Primitive)35);
		GraphicsWindow.BrushColor = (Primitive)"Yellow";
		GraphicsWindow.FontSize = (Primitive)20;
		// A text shape takes the brush colour at the moment it is made, so the brush is set before
		// each label: yellow for the computer and cyan for the player.
		_SmallBasicProgram.cscore_display = Shapes.AddText((Primitive)"Computer : " + _SmallBasicProgram.score_comp);
		Shapes.Move(_SmallBasicProgram.cscore_display, (Primitive)10, (Primitive)5);
		GraphicsWindow.BrushColor = (Primitive)"Cyan";
		_SmallBasicProgram.pscore_display = Shapes.AddText((Primitive)"You : " + _SmallBasicProgram.score_player);
		Shapes.Move(_SmallBasicProgram.pscore_display, _SmallBasicProgram.gw_width - (Primitive)90, (Primitive)5);
		GraphicsWindow.FontSize = (Primitive)20;
		// DrawBoundText paints onto the window itself instead of making a shape, so only
		// GraphicsWindow.Clear removes it. restart paints it again after a Clear.
		GraphicsWindow.DrawBoundText(_SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)190, (Primitive)10, (Primitive)120, (Primitive)"Turbos ");
		_SmallBasicProgram.turbo_1 = Shapes.AddText((Primitive)"I");
		_SmallBasicProgram.turbo_2 = Shapes.AddText((Primitive)"I");
		_SmallBasicProgram.turbo_3 = Shapes.AddText((Primitive)"I");
		// The three turbo marks sit 10 pixels apart, at x = 390, 400 and 410.
		Shapes.Move(_SmallBasicProgram.turbo_1, _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)110, (Primitive)10);
		Shapes.Move(_SmallBasicProgram.turbo_2, _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)100, (Primitive)10);
		Shapes.Move(_SmallBasicProgram.turbo_3, _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)90, (Primitive)10);
		GraphicsWindow.FontSize = (Primitive)20;
		GraphicsWindow.DrawBoundText(_SmallBasicProgram.gw_width / (Primitive)2 + (Primitive)20, (Primitive)10, (Primitive)120, (Primitive)"Speed : ");
		_SmallBasicProgram.speed_slow = Shapes.AddText((Primitive)"Slow");
		_SmallBasicProgram.speed_medium = Shapes.AddText((Primitive)"Medium");
		_SmallBasicProgram.speed_fast = Shapes.AddText((Primitive)"Fast");
		_SmallBasicProgram.speed_extreme = Shapes.AddText((Primitive)"Extreme");
		// All four speed labels sit at x = 600. Hiding all but Medium shows the starting speed,
		// which matches speed = 100.
		Shapes.Move(_SmallBasicProgram.speed_slow, _SmallBasicProgram.gw_width / (Primitive)2 + (Primitive)100, (Primitive)10);
		Shapes.Move(_SmallBasicProgram.speed_medium, _SmallBasicProgram.gw_width / (Primitive)2 + (Primitive)100, (Primitive)10);
		Shapes.Move(_SmallBasicProgram.speed_fast, _SmallBasicProgram.gw_width / (Primitive)2 + (Primitive)100, (Primitive)10);
		Shapes.Move(_SmallBasicProgram.speed_extreme, _SmallBasicProgram.gw_width / (Primitive)2 + (Primitive)100, (Primitive)10);
		Shapes.HideShape(_SmallBasicProgram.speed_slow);
		Shapes.HideShape(_SmallBasicProgram.speed_fast);
		Shapes.HideShape(_SmallBasicProgram.speed_extreme);
		GraphicsWindow.BrushColor = (Primitive)"Black";
		GraphicsWindow.PenColor = (Primitive)"Black";
		// This cover and the logo hide the window while the grid's 70 rows of 99 cells are drawn
		// and keyed.
		_SmallBasicProgram.loading_background = Shapes.AddRectangle(_SmallBasicProgram.gw_width + (Primitive)10, _SmallBasicProgram.gw_height + (Primitive)10);
		GraphicsWindow.BrushColor = (Primitive)"Yellow";
		_SmallBasicProgram.loading_text = Shapes.AddText((Primitive)"Loading...");
		Shapes.Move(_SmallBasicProgram.loading_text, _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)20, _SmallBasicProgram.gw_height / (Primitive)2);
		_SmallBasicProgram.tron_logo = Shapes.AddImage(_SmallBasicProgram.logo_path);
		Shapes.Zoom(_SmallBasicProgram.tron_logo, (Primitive)0.5, (Primitive)0.5);
		Shapes.Move(_SmallBasicProgram.tron_logo, -(Primitive)100, -(Primitive)150);
		GraphicsWindow.PenColor = (Primitive)"DimGray";
		// A pen width of one sixth of a pixel draws the faint grid lines.
		GraphicsWindow.PenWidth = (Primitive)1 / (Primitive)6;
		_SmallBasicProgram.t = (Primitive)45;
		// Rows run from y = 45 to 735 (gw_height − 10) and columns from x = 10 to 990, in steps of
		// 10, and each cell is drawn and keyed "x, y" as "Empty".
		while (Primitive.ConvertToBoolean(_SmallBasicProgram.t <= _SmallBasicProgram.gw_height - (Primitive)10)) {
			_SmallBasicProgram.i = (Primitive)10;
			while (Primitive.ConvertToBoolean(_SmallBasicProgram.i <= _SmallBasicProgram.gw_width - (Primitive)10)) {
				GraphicsWindow.DrawRectangle(_SmallBasicProgram.i, _SmallBasicProgram.t, (Primitive)10, (Primitive)10);
				Array.SetValue((Primitive)"Grid", _SmallBasicProgram.i + (Primitive)", " + _SmallBasicProgram.t, (Primitive)"Empty");
				_SmallBasicProgram.i += (Primitive)10;
			}
			_SmallBasicProgram.t += (Primitive)10;
		}
		GraphicsWindow.BrushColor = (Primitive)"Cyan";
		// Each rider's start cell is painted and marked "Wall" so that neither rider can pass back
		// through it later.
		GraphicsWindow.FillRectangle((Primitive)800, (Primitive)375, (Primitive)10, (Primitive)10);
		Array.SetValue((Primitive)"Grid", (Primitive)"800, 375", (Primitive)"Wall");
		GraphicsWindow.BrushColor = (Primitive)"Yellow";
		GraphicsWindow.FillRectangle((Primitive)200, (Primitive)375, (Primitive)10, (Primitive)10);
		Array.SetValue((Primitive)"Grid", (Primitive)"200, 375", (Primitive)"Wall");
		// The cover comes off once every cell is drawn and keyed.
		Shapes.Remove(_SmallBasicProgram.loading_background);
		Shapes.Remove(_SmallBasicProgram.loading_text);
		Shapes.Remove(_SmallBasicProgram.tron_logo);
	}
	
	internal static void startmenu()
	{
		// Builds the title screen: the black cover, the logo and four buttons. button_clicked
		// removes them when Start Game, High Scores or How to Play is chosen.
		GraphicsWindow.BrushColor = (Primitive)"Black";
		_SmallBasicProgram.title_background = Shapes.AddRectangle(_SmallBasicProgram.gw_width + (Primitive)100, _SmallBasicProgram.gw_height + (Primitive)100);
		_SmallBasicProgram.tron_logo = Shapes.AddImage(_SmallBasicProgram.logo_path);
		Shapes.Zoom(_SmallBasicProgram.tron_logo, (Primitive)0.5, (Primitive)0.5);
		Shapes.Move(_SmallBasicProgram.tron_logo, -(Primitive)100, -(Primitive)150);
		_SmallBasicProgram.start_game_button1 = Controls.AddButton((Primitive)"Start Game", _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)50, _SmallBasicProgram.gw_height / (Primitive)2);
		_SmallBasicProgram.high_scores_button = Controls.AddButton((Primitive)"High Scores", _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)50, _SmallBasicProgram.gw_height / (Primitive)2 + (Primitive)50);
		_SmallBasicProgram.how_to_play_button = Controls.AddButton((Primitive)"How to Play", _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)50, _SmallBasicProgram.gw_height / (Primitive)2 + (Primitive)100);
		_SmallBasicProgram.quit_game_button = Controls.AddButton((Primitive)"Quit Game", (Primitive)20, _SmallBasicProgram.gw_height - (Primitive)40);
	}
	
	internal static void settings()
	{
		// Opening the speed screen always resets the choice to Medium, with speed 100 and a bonus
		// of 20, whatever was picked before.
		_SmallBasicProgram.settings_shown = (Primitive)"True";
		_SmallBasicProgram.slow_opacity = (Primitive)0;
		_SmallBasicProgram.medium_opacity = (Primitive)100;
		_SmallBasicProgram.fast_opacity = (Primitive)0;
		_SmallBasicProgram.extreme_opacity = (Primitive)0;
		_SmallBasicProgram.difficulty_bonus = (Primitive)20;
		_SmallBasicProgram.speed = (Primitive)100;
		Shapes.HideShape(_SmallBasicProgram.speed_slow);
		Shapes.ShowShape(_SmallBasicProgram.speed_medium);
		Shapes.HideShape(_SmallBasicProgram.speed_fast);
		Shapes.HideShape(_SmallBasicProgram.speed_extreme);
		_SmallBasicProgram.main_menu_button_2 = Controls.AddButton((Primitive)"Back", (Primitive)10, (Primitive)10);
		GraphicsWindow.BrushColor = (Primitive)"Yellow";
		_SmallBasicProgram.speed_text = Shapes.AddText((Primitive)"Speed:");
		// These positions decide where the click targets in change_speed are: "<" at x = 500 and
		// ">" at x = 640, both at y = 372.5.
		Shapes.Move(_SmallBasicProgram.speed_text, _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)80, _SmallBasicProgram.gw_height / (Primitive)2);
		_SmallBasicProgram.slower_arrow = Shapes.AddText((Primitive)"<");
		Shapes.Move(_SmallBasicProgram.slower_arrow, _SmallBasicProgram.gw_width / (Primitive)2, _SmallBasicProgram.gw_height / (Primitive)2);
		_SmallBasicProgram.faster_arrow = Shapes.AddText((Primitive)">");
		Shapes.Move(_SmallBasicProgram.faster_arrow, _SmallBasicProgram.gw_width / (Primitive)2 + (Primitive)140, _SmallBasicProgram.gw_height / (Primitive)2);
		_SmallBasicProgram.slow_speed_text = Shapes.AddText((Primitive)"Slow");
		// Slow and Fast are shorter words, so they sit 20 pixels right of Medium and Extreme. All
		// four labels share the space between the arrows, and opacity shows one of them.
		Shapes.Move(_SmallBasicProgram.slow_speed_text, _SmallBasicProgram.gw_width / (Primitive)2 + (Primitive)55, _SmallBasicProgram.gw_height / (Primitive)2);
		Shapes.SetOpacity(_SmallBasicProgram.slow_speed_text, _SmallBasicProgram.slow_opacity);
		_SmallBasicProgram.medium_speed_text = Shapes.AddText((Primitive)"Medium");
		Shapes.Move(_SmallBasicProgram.medium_speed_text, _SmallBasicProgram.gw_width / (Primitive)2 + (Primitive)35, _SmallBasicProgram.gw_height / (Primitive)2);
		Shapes.SetOpacity(_SmallBasicProgram.medium_speed_text, _SmallBasicProgram.medium_opacity);
		_SmallBasicProgram.fast_speed_text = Shapes.AddText((Primitive)"Fast");
		Shapes.Move(_SmallBasicProgram.fast_speed_text, _SmallBasicProgram.gw_width / (Primitive)2 + (Primitive)55, _SmallBasicProgram.gw_height / (Primitive)2);
		Shapes.SetOpacity(_SmallBasicProgram.fast_speed_text, _SmallBasicProgram.fast_opacity);
		_SmallBasicProgram.extreme_speed_text = Shapes.AddText((Primitive)"Extreme");
		Shapes.Move(_SmallBasicProgram.extreme_speed_text, _SmallBasicProgram.gw_width / (Primitive)2 + (Primitive)35, _SmallBasicProgram.gw_height / (Primitive)2);
		Shapes.SetOpacity(_SmallBasicProgram.extreme_speed_text, _SmallBasicProgram.extreme_opacity);
		GraphicsWindow.BrushColor = (Primitive)"Black";
		_SmallBasicProgram.tron_logo = Shapes.AddImage(_SmallBasicProgram.logo_path);
		Shapes.Zoom(_SmallBasicProgram.tron_logo, (Primitive)0.5, (Primitive)0.5);
		Shapes.Move(_SmallBasicProgram.tron_logo, -(Primitive)100, -(Primitive)150);
		// This Start Game button is the one that actually begins play. The title screen's and the
		// how-to-play screen's Start Game buttons only lead here.
		_SmallBasicProgram.start_game_button2 = Controls.AddButton((Primitive)"Start Game", _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)50, _SmallBasicProgram.gw_height / (Primitive)2 + (Primitive)60);
	}
	
	/// <summary>
	/// One handler serves every button. It compares Controls.LastClickedButton with each stored
	/// button name in turn and runs the first match. Each branch removes the current screen's items
	/// before building the next one or changing flags.
	/// </summary>
	internal static void button_clicked()
	{
		// Start Game on the speed screen clears that screen and sets play_game, so _Main starts
		// calling play with the speed and bonus already chosen.
		if (Primitive.ConvertToBoolean(Controls.LastClickedButton == _SmallBasicProgram.start_game_button2)) {
			_SmallBasicProgram.play_game = (Primitive)"True";
			_SmallBasicProgram.settings_shown = (Primitive)"False";
			Shapes.Remove(_SmallBasicProgram.title_background);
			Shapes.Remove(_SmallBasicProgram.speed_text);
			Shapes.Remove(_SmallBasicProgram.slow_speed_text);
			Shapes.Remove(_SmallBasicProgram.medium_speed_text);
			Shapes.Remove(_SmallBasicProgram.fast_speed_text);
			Shapes.Remove(_SmallBasicProgram.extreme_speed_text);
			Shapes.Remove(_SmallBasicProgram.slower_arrow);
			Shapes.Remove(_SmallBasicProgram.faster_arrow);
			Shapes.Remove(_SmallBasicProgram.tron_logo);
			Controls.Remove(_SmallBasicProgram.start_game_button2);
			Controls.Remove(_SmallBasicProgram.main_menu_button_2);
			Sound.PlayBellRing();
		} else if (Primitive.ConvertToBoolean(Controls.LastClickedButton == _SmallBasicProgram.start_game_button1)) {
			Shapes.Remove(_SmallBasicProgram.tron_logo);
			Controls.Remove(_SmallBasicProgram.start_game_button1);
			Controls.Remove(_SmallBasicProgram.high_scores_button);
			Controls.Remove(_SmallBasicProgram.how_to_play_button);
			Controls.Remove(_SmallBasicProgram.quit_game_button);
			_SmallBasicProgram.settings();
		} else if (Primitive.ConvertToBoolean(Controls.LastClickedButton == _SmallBasicProgram.restart_button)) {
			Shapes.Remove(_SmallBasicProgram.restart_box);
			Shapes.Remove(_SmallBasicProgram.game_over_text);
			Controls.Remove(_SmallBasicProgram.restart_button);
			Controls.Remove(_SmallBasicProgram.main_menu_button);
			Controls.Remove(_SmallBasicProgram.quit_game_button);
			GraphicsWindow.Clear();
			_SmallBasicProgram.restart();
		} else if (Primitive.ConvertToBoolean(Controls.LastClickedButton == _SmallBasicProgram.continue_button)) {
			Shapes.Remove(_SmallBasicProgram.restart_box);
			Shapes.Remove(_SmallBasicProgram.game_over_text);
			Controls.Remove(_SmallBasicProgram.continue_button);
			Controls.Remove(_SmallBasicProgram.main_menu_button);
			Controls.Remove(_SmallBasicProgram.quit_game_button);
			_SmallBasicProgram.play_game = (Primitive)"True";
			_SmallBasicProgram.pause = (Primitive)"False";
			Sound.PlayBellRing();
		} else if (Primitive.ConvertToBoolean(Controls.LastClickedButton == _SmallBasicProgram.quit_game_button)) {
			Program.End();
		} else if (Primitive.ConvertToBoolean(Controls.LastClickedButton == _SmallBasicProgram.main_menu_button)) {
			Shapes.Remove(_SmallBasicProgram.restart_box);
			Shapes.Remove(_SmallBasicProgram.game_over_text);
			Controls.Remove(_SmallBasicProgram.restart_button);
			Controls.Remove(_SmallBasicProgram.main_menu_button);
			Controls.Remove(_SmallBasicProgram.quit_game_button);
			GraphicsWindow.Clear();
			_SmallBasicProgram.medium_opacity = (Primitive)100;
			_SmallBasicProgram.slow_opacity = (Primitive)0;
			_SmallBasicProgram.fast_opacity = (Primitive)0;
			_SmallBasicProgram.extreme_opacity = (Primitive)0;
			_SmallBasicProgram.difficulty_bonus = (Primitive)20;
			_SmallBasicProgram.restart();
			// restart sets play_game to "True", so it is set back to "False" here, or play would
			// run underneath the title menu.
			_SmallBasicProgram.play_game = (Primitive)"False";
			_SmallBasicProgram.startmenu();
		} else if (Primitive.ConvertToBoolean(Controls.LastClickedButton == _SmallBasicProgram.main_menu_button_2)) {
			if (Primitive.ConvertToBoolean(_SmallBasicProgram.settings_shown != (Primitive)"True")) {
				Shapes.Remove(_SmallBasicProgram.how_to_play_title);
				Shapes.Remove(Primitive.GetArrayValue(_SmallBasicProgram.how_to_play_text, (Primitive)"Moving"));
				Shapes.Remove(Primitive.GetArrayValue(_SmallBasicProgram.how_to_play_text, (Primitive)"Turbo"));
				Shapes.Remove(Primitive.GetArrayValue(_SmallBasicProgram.how_to_play_text, (Primitive)"Objective1"));
				Shapes.Remove(Primitive.GetArrayValue(_SmallBasicProgram.how_to_play_text, (Primitive)"Objective2"));
				Shapes.Remove(Primitive.GetArrayValue(_SmallBasicProgram.how_to_play_text, (Primitive)"Objective3"));
				Shapes.Remove(_SmallBasicProgram.tron_logo);
				Shapes.Remove(_SmallBasicProgram.title_background);
				Controls.Remove(_SmallBasicProgram.start_game_button3);
				Controls.Remove(_SmallBasicProgram.main_menu_button_2);
			} else {
				_SmallBasicProgram.settings_shown = (Primitive)"False";
				Shapes.Remove(_SmallBasicProgram.speed_text);
				Shapes.Remove(_SmallBasicProgram.slow_speed_text);
				Shapes.Remove(_SmallBasicProgram.medium_speed_text);
				Shapes.Remove(_SmallBasicProgram.fast_speed_text);
				Shapes.Remove(_SmallBasicProgram.extreme_speed_text);
				Shapes.Remove(_SmallBasicProgram.slower_arrow);
				Shapes.Remove(_SmallBasicProgram.faster_arrow);
				Shapes.Remove(_SmallBasicProgram.tron_logo);
				Shapes.Remove(_SmallBasicProgram.title_background);
				Controls.Remove(_SmallBasicProgram.start_game_button2);
				Controls.Remove(_SmallBasicProgram.main_menu_button_2);
			}
			_SmallBasicProgram.startmenu();
		} else if (Primitive.ConvertToBoolean(Controls.LastClickedButton == _SmallBasicProgram.start_game_button3)) {
			Shapes.Remove(_SmallBasicProgram.how_to_play_title);
			Shapes.Remove(Primitive.GetArrayValue(_SmallBasicProgram.how_to_play_text, (Primitive)"Moving"));
			Shapes.Remove(Primitive.GetArrayValue(_SmallBasicProgram.how_to_play_text, (Primitive)"Turbo"));
			Shapes.Remove(Primitive.GetArrayValue(_SmallBasicProgram.how_to_play_text, (Primitive)"Objective1"));
			Shapes.Remove(Primitive.GetArrayValue(_SmallBasicProgram.how_to_play_text, (Primitive)"Objective2"));
			Shapes.Remove(Primitive.GetArrayValue(_SmallBasicProgram.how_to_play_text, (Primitive)"Objective3"));
			Controls.Remove(_SmallBasicProgram.start_game_button3);
			Controls.Remove(_SmallBasicProgram.main_menu_button_2);
			_SmallBasicProgram.settings();
		} else if (Primitive.ConvertToBoolean(Controls.LastClickedButton == Primitive.GetArrayValue(_SmallBasicProgram.high_scores_text, (Primitive)"Back"))) {
			Shapes.ShowShape(_SmallBasicProgram.cscore_display);
			Shapes.ShowShape(_SmallBasicProgram.pscore_display);
			Shapes.Remove(Primitive.GetArrayValue(_SmallBasicProgram.high_scores_text, (Primitive)"Title"));
			Shapes.Remove(Primitive.GetArrayValue(_SmallBasicProgram.high_scores_text, (Primitive)"Score"));
			_SmallBasicProgram.i = (Primitive)1;
			while (Primitive.ConvertToBoolean(_SmallBasicProgram.i <= (Primitive)10)) {
				Shapes.Remove(Primitive.GetArrayValue(_SmallBasicProgram.high_scores_text, _SmallBasicProgram.i));
				_SmallBasicProgram.i += (Primitive)1;
			}
			Controls.Remove(Primitive.GetArrayValue(_SmallBasicProgram.high_scores_text, (Primitive)"Reset"));
			Controls.Remove(Primitive.GetArrayValue(_SmallBasicProgram.high_scores_text, (Primitive)"Submit"));
			Controls.Remove(Primitive.GetArrayValue(_SmallBasicProgram.high_scores_text, (Primitive)"Back"));
			Shapes.Remove(_SmallBasicProgram.title_background);
			_SmallBasicProgram.startmenu();
		} else if (Primitive.ConvertToBoolean(Controls.LastClickedButton == _SmallBasicProgram.how_to_play_button)) {
			Shapes.Remove(_SmallBasicProgram.tron_logo);
			Controls.Remove(_SmallBasicProgram.start_game_button1);
			Controls.Remove(_SmallBasicProgram.high_scores_button);
			Controls.Remove(_SmallBasicProgram.how_to_play_button);
			Controls.Remove(_SmallBasicProgram.quit_game_button);
			_SmallBasicProgram.how_to_play();
		} else if (Primitive.ConvertToBoolean(Controls.LastClickedButton == _SmallBasicProgram.high_scores_button)) {
			Shapes.Remove(_SmallBasicProgram.tron_logo);
			Controls.Remove(_SmallBasicProgram.start_game_button1);
			Controls.Remove(_SmallBasicProgram.high_scores_button);
			Controls.Remove(_SmallBasicProgram.how_to_play_button);
			Controls.Remove(_SmallBasicProgram.quit_game_button);
			_SmallBasicProgram.high_scores();
		} else if (Primitive.ConvertToBoolean(Controls.LastClickedButton == Primitive.GetArrayValue(_SmallBasicProgram.high_scores_text, (Primitive)"Reset"))) {
			_SmallBasicProgram.i = (Primitive)1;
			while (Primitive.ConvertToBoolean(_SmallBasicProgram.i <= (Primitive)10)) {
				Shapes.Remove(Primitive.GetArrayValue(_SmallBasicProgram.high_scores_text, _SmallBasicProgram.i));
				_SmallBasicProgram.i += (Primitive)1;
			}
			_SmallBasicProgram.reset_scores();
		} else if (Primitive.ConvertToBoolean(Controls.LastClickedButton == Primitive.GetArrayValue(_SmallBasicProgram.high_scores_text, (Primitive)"Submit"))) {
			_SmallBasicProgram.submit_score_window();
		} else if (Primitive.ConvertToBoolean(Controls.LastClickedButton == _SmallBasicProgram.submit_score)) {
			_SmallBasicProgram.high_score_update();
			_SmallBasicProgram.score_player = (Primitive)0;
			_SmallBasicProgram.score_comp = (Primitive)0;
			_SmallBasicProgram.score = (Primitive)0;
			Shapes.Remove(_SmallBasicProgram.submit_popup);
			Shapes.Remove(Primitive.GetArrayValue(_SmallBasicProgram.submit_text, (Primitive)"Name"));
			Shapes.Remove(Primitive.GetArrayValue(_SmallBasicProgram.submit_text, (Primitive)"Warning1"));
			Shapes.Remove(Primitive.GetArrayValue(_SmallBasicProgram.submit_text, (Primitive)"Warning2"));
			// The count labels are rebuilt with the zeroed values but hidden, because this screen
			// doesn't show them. Back on the high-score screen shows them again.
			Shapes.Remove(_SmallBasicProgram.cscore_display);
			Shapes.Remove(_SmallBasicProgram.pscore_display);
			Controls.Remove(_SmallBasicProgram.name);
			Controls.Remove(_SmallBasicProgram.submit_score);
			Controls.Remove(_SmallBasicProgram.cancel_submit_score);
			Shapes.Remove(Primitive.GetArrayValue(_SmallBasicProgram.high_scores_text, (Primitive)"Score"));
			GraphicsWindow.BrushColor = (Primitive)"Yellow";
			// The score line is rebuilt so that it shows the zeroed score.
			_SmallBasicProgram.high_scores_text = Primitive.SetArrayValue(Shapes.AddText((Primitive)"Your Score: " + _SmallBasicProgram.score), _SmallBasicProgram.high_scores_text, (Primitive)"Score");
			Shapes.Move(Primitive.GetArrayValue(_SmallBasicProgram.high_scores_text, (Primitive)"Score"), _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)140, _SmallBasicProgram.gw_height - (Primitive)40);
			GraphicsWindow.FontSize = (Primitive)20;
			_SmallBasicProgram.cscore_display = Shapes.AddText((Primitive)"Computer : " + _SmallBasicProgram.score_comp);
			Shapes.Move(_SmallBasicProgram.cscore_display, (Primitive)10, (Primitive)5);
			GraphicsWindow.BrushColor = (Primitive)"Cyan";
			_SmallBasicProgram.pscore_display = Shapes.AddText((Primitive)"You : " + _SmallBasicProgram.score_player);
			Shapes.Move(_SmallBasicProgram.pscore_display, _SmallBasicProgram.gw_width - (Primitive)90, (Primitive)5);
			Shapes.HideShape(_SmallBasicProgram.cscore_display);
			Shapes.HideShape(_SmallBasicProgram.pscore_display);
			// The ten rank lines are removed and read back from the updated file, so the new entry
			// appears at its rank.
			_SmallBasicProgram.i = (Primitive)1;
			while (Primitive.ConvertToBoolean(_SmallBasicProgram.i <= (Primitive)10)) {
				Shapes.Remove(Primitive.GetArrayValue(_SmallBasicProgram.high_scores_text, _SmallBasicProgram.i));
				_SmallBasicProgram.i += (Primitive)1;
			}
			GraphicsWindow.BrushColor = (Primitive)"Yellow";
			_SmallBasicProgram.s = (Primitive)1;
			while (Primitive.ConvertToBoolean(_SmallBasicProgram.s <= (Primitive)10)) {
				_SmallBasicProgram.high_scores_text = Primitive.SetArrayValue(Shapes.AddText(_SmallBasicProgram.s + (Primitive)". " + File.ReadLine(_SmallBasicProgram.high_score_file, _SmallBasicProgram.s)), _SmallBasicProgram.high_scores_text, _SmallBasicProgram.s);
				Shapes.Zoom(Primitive.GetArrayValue(_SmallBasicProgram.high_scores_text, _SmallBasicProgram.s), (Primitive)1.5, (Primitive)1.5);
				Shapes.Move(Primitive.GetArrayValue(_SmallBasicProgram.high_scores_text, _SmallBasicProgram.s), _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)200, (Primitive)150 + _SmallBasicProgram.s * (Primitive)50);
				_SmallBasicProgram.s += (Primitive)1;
			}
		} else if (Primitive.ConvertToBoolean(Controls.LastClickedButton == _SmallBasicProgram.cancel_submit_score)) {
			// Cancel closes the popup's box, text, name box and buttons. It leaves the file and
			// the score as they were.
			Shapes.Remove(_SmallBasicProgram.submit_popup);
			Shapes.Remove(Primitive.GetArrayValue(_SmallBasicProgram.submit_text, (Primitive)"Name"));
			Shapes.Remove(Primitive.GetArrayValue(_SmallBasicProgram.submit_text, (Primitive)"Warning1"));
			Shapes.Remove(Primitive.GetArrayValue(_SmallBasicProgram.submit_text, (Primitive)"Warning2"));
			Shapes.Remove(_SmallBasicProgram.cscore_display);
			Shapes.Remove(_SmallBasicProgram.pscore_display);
			Controls.Remove(_SmallBasicProgram.name);
			Controls.Remove(_SmallBasicProgram.submit_score);
			Controls.Remove(_SmallBasicProgram.cancel_submit_score);
		}
	}
	
	/// <summary>
	/// Keys only set flags or open and close panels. Movement itself happens in play, which reads
	/// LastKey on its next tick.
	/// </summary>
	internal static void key_down()
	{
		// An arrow key only ends first_go. From then on, play picks up the key from
		// GraphicsWindow.LastKey.
		if (Primitive.ConvertToBoolean(Primitive.op_Or(Primitive.op_Or(Primitive.op_Or(GraphicsWindow.LastKey == (Primitive)"Left", GraphicsWindow.LastKey == (Primitive)"Right"), GraphicsWindow.LastKey == (Primitive)"Up"), GraphicsWindow.LastKey == (Primitive)"Down"))) {
			_SmallBasicProgram.first_go = (Primitive)"False";
		} else if (Primitive.ConvertToBoolean(Primitive.op_And(Primitive.op_And(GraphicsWindow.LastKey == (Primitive)"P", _SmallBasicProgram.play_game == (Primitive)"True"), _SmallBasicProgram.pause == (Primitive)"False"))) {
			_SmallBasicProgram.pause = (Primitive)"True";
			_SmallBasicProgram.pause_menu();
		} else if (Primitive.ConvertToBoolean(Primitive.op_And(Primitive.op_And(GraphicsWindow.LastKey == (Primitive)"P", _SmallBasicProgram.play_game == (Primitive)"False"), _SmallBasicProgram.pause == (Primitive)"True"))) {
			Shapes.Remove(_SmallBasicProgram.restart_box);
			Shapes.Remove(_SmallBasicProgram.game_over_text);
			Controls.Remove(_SmallBasicProgram.continue_button);
			Controls.Remove(_SmallBasicProgram.main_menu_button);
			Controls.Remove(_SmallBasicProgram.quit_game_button);
			_SmallBasicProgram.play_game = (Primitive)"True";
			_SmallBasicProgram.pause = (Primitive)"False";
		} else if (Primitive.ConvertToBoolean(Primitive.op_And(Primitive.op_And(GraphicsWindow.LastKey == (Primitive)"Space", _SmallBasicProgram.turbo_no > (Primitive)0), _SmallBasicProgram.turbo == (Primitive)"False"))) {
			_SmallBasicProgram.turbo = (Primitive)"True";
			if (Primitive.ConvertToBoolean(_SmallBasicProgram.turbo_no == (Primitive)3)) {
				Shapes.Remove(_SmallBasicProgram.turbo_3);
			} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.turbo_no == (Primitive)2)) {
				Shapes.Remove(_SmallBasicProgram.turbo_2);
			} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.turbo_no == (Primitive)1)) {
				Shapes.Remove(_SmallBasicProgram.turbo_1);
			}
		} else if (Primitive.ConvertToBoolean(GraphicsWindow.LastKey == (Primitive)"Escape")) {
			Program.End();
		}
	}
	
	/// <summary>
	/// Runs on every mouse-up but acts only while settings_shown is "True" and the click lands in
	/// an arrow's 20 by 20 box. The current speed is found from whichever opacity field is 100.
	/// Each click moves one step through Slow, Medium, Fast and Extreme, with no step below Slow or
	/// above Extreme.
	/// </summary>
	internal static void change_speed()
	{
		if (Primitive.ConvertToBoolean(_SmallBasicProgram.slow_opacity == (Primitive)100)) {
			// ">" box for the 1000 by 745 window: x between 640 and 660 and y between 372.5 and
			// 392.5. The "<" tests below use x between 500 and 520 with the same y range.
			if (Primitive.ConvertToBoolean(Primitive.op_And(Primitive.op_And(Primitive.op_And(Primitive.op_And(GraphicsWindow.MouseX > _SmallBasicProgram.gw_width / (Primitive)2 + (Primitive)140, GraphicsWindow.MouseX < _SmallBasicProgram.gw_width / (Primitive)2 + (Primitive)160), GraphicsWindow.MouseY > _SmallBasicProgram.gw_height / (Primitive)2), GraphicsWindow.MouseY < _SmallBasicProgram.gw_height / (Primitive)2 + (Primitive)20), _SmallBasicProgram.settings_shown == (Primitive)"True"))) {
				// Each step updates everything together: the opacity fields, speed,
				// difficulty_bonus, the labels on this screen and the labels in the top bar.
				_SmallBasicProgram.slow_opacity = (Primitive)0;
				_SmallBasicProgram.medium_opacity = (Primitive)100;
				_SmallBasicProgram.speed = (Primitive)100;
				_SmallBasicProgram.difficulty_bonus = (Primitive)20;
				Shapes.SetOpacity(_SmallBasicProgram.slow_speed_text, (Primitive)0);
				Shapes.SetOpacity(_SmallBasicProgram.medium_speed_text, (Primitive)100);
				Shapes.HideShape(_SmallBasicProgram.speed_slow);
				Shapes.ShowShape(_SmallBasicProgram.speed_medium);
			}
		} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.medium_opacity == (Primitive)100)) {
			if (Primitive.ConvertToBoolean(Primitive.op_And(Primitive.op_And(Primitive.op_And(Primitive.op_And(GraphicsWindow.MouseX > _SmallBasicProgram.gw_width / (Primitive)2 + (Primitive)140, GraphicsWindow.MouseX < _SmallBasicProgram.gw_width / (Primitive)2 + (Primitive)160), GraphicsWindow.MouseY > _SmallBasicProgram.gw_height / (Primitive)2), GraphicsWindow.MouseY < _SmallBasicProgram.gw_height / (Primitive)2 + (Primitive)20), _SmallBasicProgram.settings_shown == (Primitive)"True"))) {
				_SmallBasicProgram.medium_opacity = (Primitive)0;
				_SmallBasicProgram.fast_opacity = (Primitive)100;
				_SmallBasicProgram.speed = (Primitive)50;
				_SmallBasicProgram.difficulty_bonus = (Primitive)50;
				Shapes.SetOpacity(_SmallBasicProgram.medium_speed_text, (Primitive)0);
				Shapes.SetOpacity(_SmallBasicProgram.fast_speed_text, (Primitive)100);
				Shapes.ShowShape(_SmallBasicProgram.speed_fast);
				Shapes.HideShape(_SmallBasicProgram.speed_medium);
			} else if (Primitive.ConvertToBoolean(Primitive.op_And(Primitive.op_And(Primitive.op_And(Primitive.op_And(GraphicsWindow.MouseX > _SmallBasicProgram.gw_width / (Primitive)2, GraphicsWindow.MouseX < _SmallBasicProgram.gw_width / (Primitive)2 + (Primitive)20), GraphicsWindow.MouseY > _SmallBasicProgram.gw_height / (Primitive)2), GraphicsWindow.MouseY < _SmallBasicProgram.gw_height / (Primitive)2 + (Primitive)20), _SmallBasicProgram.settings_shown == (Primitive)"True"))) {
				_SmallBasicProgram.medium_opacity = (Primitive)0;
				_SmallBasicProgram.slow_opacity = (Primitive)100;
				_SmallBasicProgram.speed = (Primitive)150;
				_SmallBasicProgram.difficulty_bonus = (Primitive)10;
				Shapes.SetOpacity(_SmallBasicProgram.medium_speed_text, (Primitive)0);
				Shapes.SetOpacity(_SmallBasicProgram.slow_speed_text, (Primitive)100);
				Shapes.HideShape(_SmallBasicProgram.speed_medium);
				Shapes.ShowShape(_SmallBasicProgram.speed_slow);
			}
		} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.fast_opacity == (Primitive)100)) {
			if (Primitive.ConvertToBoolean(Primitive.op_And(Primitive.op_And(Primitive.op_And(Primitive.op_And(GraphicsWindow.MouseX > _SmallBasicProgram.gw_width / (Primitive)2 + (Primitive)140, GraphicsWindow.MouseX < _SmallBasicProgram.gw_width / (Primitive)2 + (Primitive)160), GraphicsWindow.MouseY > _SmallBasicProgram.gw_height / (Primitive)2), GraphicsWindow.MouseY < _SmallBasicProgram.gw_height / (Primitive)2 + (Primitive)20), _SmallBasicProgram.settings_shown == (Primitive)"True"))) {
				_SmallBasicProgram.fast_opacity = (Primitive)0;
				_SmallBasicProgram.extreme_opacity = (Primitive)100;
				_SmallBasicProgram.speed = (Primitive)25;
				_SmallBasicProgram.difficulty_bonus = (Primitive)100;
				Shapes.SetOpacity(_SmallBasicProgram.fast_speed_text, (Primitive)0);
				Shapes.SetOpacity(_SmallBasicProgram.extreme_speed_text, (Primitive)100);
				Shapes.HideShape(_SmallBasicProgram.speed_fast);
				Shapes.ShowShape(_SmallBasicProgram.speed_extreme);
			} else if (Primitive.ConvertToBoolean(Primitive.op_And(Primitive.op_And(Primitive.op_And(Primitive.op_And(GraphicsWindow.MouseX > _SmallBasicProgram.gw_width / (Primitive)2, GraphicsWindow.MouseX < _SmallBasicProgram.gw_width / (Primitive)2 + (Primitive)20), GraphicsWindow.MouseY > _SmallBasicProgram.gw_height / (Primitive)2), GraphicsWindow.MouseY < _SmallBasicProgram.gw_height / (Primitive)2 + (Primitive)20), _SmallBasicProgram.settings_shown == (Primitive)"True"))) {
				_SmallBasicProgram.fast_opacity = (Primitive)0;
				_SmallBasicProgram.medium_opacity = (Primitive)100;
				_SmallBasicProgram.speed = (Primitive)100;
				_SmallBasicProgram.difficulty_bonus = (Primitive)20;
				Shapes.SetOpacity(_SmallBasicProgram.fast_speed_text, (Primitive)0);
				Shapes.SetOpacity(_SmallBasicProgram.medium_speed_text, (Primitive)100);
				Shapes.ShowShape(_SmallBasicProgram.speed_medium);
				Shapes.HideShape(_SmallBasicProgram.speed_fast);
			}
		} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.extreme_opacity == (Primitive)100)) {
			// Extreme has only a "<" step, back to Fast, with speed 50 and a bonus of 50.
			if (Primitive.ConvertToBoolean(Primitive.op_And(Primitive.op_And(Primitive.op_And(Primitive.op_And(GraphicsWindow.MouseX > _SmallBasicProgram.gw_width / (Primitive)2, GraphicsWindow.MouseX < _SmallBasicProgram.gw_width / (Primitive)2 + (Primitive)20), GraphicsWindow.MouseY > _SmallBasicProgram.gw_height / (Primitive)2), GraphicsWindow.MouseY < _SmallBasicProgram.gw_height / (Primitive)2 + (Primitive)20), _SmallBasicProgram.settings_shown == (Primitive)"True"))) {
				_SmallBasicProgram.extreme_opacity = (Primitive)0;
				_SmallBasicProgram.fast_opacity = (Primitive)100;
				_SmallBasicProgram.speed = (Primitive)50;
				_SmallBasicProgram.difficulty_bonus = (Primitive)50;
				Shapes.SetOpacity(_SmallBasicProgram.extreme_speed_text, (Primitive)0);
				Shapes.SetOpacity(_SmallBasicProgram.fast_speed_text, (Primitive)100);
				Shapes.HideShape(_SmallBasicProgram.speed_extreme);
				Shapes.ShowShape(_SmallBasicProgram.speed_fast);
			}
		}
	}
	
	/// <summary>
	/// Builds the how-to-play screen on top of the title background that startmenu left in place.
	/// Its text shapes are kept in how_to_play_text so that button_clicked can remove them by key.
	/// </summary>
	internal static void how_to_play()
	{
		GraphicsWindow.BrushColor = (Primitive)"Yellow";
		_SmallBasicProgram.how_to_play_title = Shapes.AddText((Primitive)"How To Play");
		Shapes.Zoom(_SmallBasicProgram.how_to_play_title, (Primitive)4, (Primitive)4);
		Shapes.Move(_SmallBasicProgram.how_to_play_title, _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)50, (Primitive)50);
		_SmallBasicProgram.how_to_play_text = Primitive.SetArrayValue(Shapes.AddText((Primitive)"Move your character (blue player) using the arrow keys."), _SmallBasicProgram.how_to_play_text, (Primitive)"Moving");
		_SmallBasicProgram.how_to_play_text = Primitive.SetArrayValue(Shapes.AddText((Primitive)"Press space bar to use Turbo Boost."), _SmallBasicProgram.how_to_play_text, (Primitive)"Turbo");
		_SmallBasicProgram.how_to_play_text = Primitive.SetArrayValue(Shapes.AddText((Primitive)"The objective of the game is to move around the grid without crashing into the walls generated "), _SmallBasicProgram.how_to_play_text, (Primitive)"Objective1");
		_SmallBasicProgram.how_to_play_text = Primitive.SetArrayValue(Shapes.AddText((Primitive)"by you or your opponent. To win you must out last and out manoeuvre your opponent, causing "), _SmallBasicProgram.how_to_play_text, (Primitive)"Objective2");
		_SmallBasicProgram.how_to_play_text = Primitive.SetArrayValue(Shapes.AddText((Primitive)"them to crash, without crashing yourself."), _SmallBasicProgram.how_to_play_text, (Primitive)"Objective3");
		// The objective lines are laid out first at y = 150, 180 and 210, then the controls at 270
		// and 330.
		Shapes.Move(Primitive.GetArrayValue(_SmallBasicProgram.how_to_play_text, (Primitive)"Objective1"), (Primitive)20, (Primitive)150);
		Shapes.Move(Primitive.GetArrayValue(_SmallBasicProgram.how_to_play_text, (Primitive)"Objective2"), (Primitive)20, (Primitive)180);
		Shapes.Move(Primitive.GetArrayValue(_SmallBasicProgram.how_to_play_text, (Primitive)"Objective3"), (Primitive)20, (Primitive)210);
		Shapes.Move(Primitive.GetArrayValue(_SmallBasicProgram.how_to_play_text, (Primitive)"Moving"), (Primitive)20, (Primitive)270);
		Shapes.Move(Primitive.GetArrayValue(_SmallBasicProgram.how_to_play_text, (Primitive)"Turbo"), (Primitive)20, (Primitive)330);
		GraphicsWindow.BrushColor = (Primitive)"Black";
		// This screen reuses main_menu_button_2 for Back, and settings_shown is "False" here,
		// which tells the handler which items to remove.
		_SmallBasicProgram.main_menu_button_2 = Controls.AddButton((Primitive)"Back", (Primitive)10, (Primitive)10);
		_SmallBasicProgram.start_game_button3 = Controls.AddButton((Primitive)"Start Game", _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)20, _SmallBasicProgram.gw_height - (Primitive)50);
	}
	
	internal static void high_scores()
	{
		GraphicsWindow.BrushColor = (Primitive)"Yellow";
		_SmallBasicProgram.high_scores_text = Primitive.SetArrayValue(Shapes.AddText((Primitive)"High Scores"), _SmallBasicProgram.high_scores_text, (Primitive)"Title");
		Shapes.Zoom(Primitive.GetArrayValue(_SmallBasicProgram.high_scores_text, (Primitive)"Title"), (Primitive)4, (Primitive)4);
		Shapes.Move(Primitive.GetArrayValue(_SmallBasicProgram.high_scores_text, (Primitive)"Title"), (Primitive)450, (Primitive)75);
		_SmallBasicProgram.high_scores_text = Primitive.SetArrayValue(Shapes.AddText((Primitive)"Your Score: " + _SmallBasicProgram.score), _SmallBasicProgram.high_scores_text, (Primitive)"Score");
		Shapes.Move(Primitive.GetArrayValue(_SmallBasicProgram.high_scores_text, (Primitive)"Score"), _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)140, _SmallBasicProgram.gw_height - (Primitive)40);
		_SmallBasicProgram.s = (Primitive)1;
		while (Primitive.ConvertToBoolean(_SmallBasicProgram.s <= (Primitive)10)) {
			// Rank s sits at y = 150 + 50s, so rank 1 appears at y = 200 and rank 10 at y = 650,
			// each zoomed 1.5 times.
			_SmallBasicProgram.high_scores_text = Primitive.SetArrayValue(Shapes.AddText(_SmallBasicProgram.s + (Primitive)". " + File.ReadLine(_SmallBasicProgram.high_score_file, _SmallBasicProgram.s)), _SmallBasicProgram.high_scores_text, _SmallBasicProgram.s);
			Shapes.Zoom(Primitive.GetArrayValue(_SmallBasicProgram.high_scores_text, _SmallBasicProgram.s), (Primitive)1.5, (Primitive)1.5);
			Shapes.Move(Primitive.GetArrayValue(_SmallBasicProgram.high_scores_text, _SmallBasicProgram.s), _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)200, (Primitive)150 + _SmallBasicProgram.s * (Primitive)50);
			_SmallBasicProgram.s += (Primitive)1;
		}
		GraphicsWindow.BrushColor = (Primitive)"Black";
		// The buttons are stored in the same array as the text shapes, so button_clicked compares
		// LastClickedButton with array values keyed Reset, Back and Submit.
		_SmallBasicProgram.high_scores_text = Primitive.SetArrayValue(Controls.AddButton((Primitive)"Reset Scores", _SmallBasicProgram.gw_width - (Primitive)150, (Primitive)10), _SmallBasicProgram.high_scores_text, (Primitive)"Reset");
		_SmallBasicProgram.high_scores_text = Primitive.SetArrayValue(Controls.AddButton((Primitive)"Back", (Primitive)10, (Primitive)10), _SmallBasicProgram.high_scores_text, (Primitive)"Back");
		_SmallBasicProgram.high_scores_text = Primitive.SetArrayValue(Controls.AddButton((Primitive)"Submit Score", _SmallBasicProgram.gw_width / (Primitive)2 + (Primitive)40, _SmallBasicProgram.gw_height - (Primitive)50), _SmallBasicProgram.high_scores_text, (Primitive)"Submit");
	}
	
	internal static void reset_scores()
	{
		// Fills the table with ten Computer entries worth 1100 − 100i: rank 1 gets 1000 and rank
		// 10 gets 100. The text goes on line i and the bare number on line i + 10, the same layout
		// high_score_update compares against.
		_SmallBasicProgram.i = (Primitive)1;
		while (Primitive.ConvertToBoolean(_SmallBasicProgram.i <= (Primitive)10)) {
			File.WriteLine(_SmallBasicProgram.high_score_file, _SmallBasicProgram.i, (Primitive)"Computer .... " + ((Primitive)1100 - _SmallBasicProgram.i * (Primitive)100));
			File.WriteLine(_SmallBasicProgram.high_score_file, _SmallBasicProgram.i + (Primitive)10, (Primitive)1100 - _SmallBasicProgram.i * (Primitive)100);
			_SmallBasicProgram.i += (Primitive)1;
		}
		// Redraws the ten rank lines from the file just written. The caller has already removed
		// the old lines.
		GraphicsWindow.BrushColor = (Primitive)"Yellow";
		_SmallBasicProgram.s = (Primitive)1;
		while (Primitive.ConvertToBoolean(_SmallBasicProgram.s <= (Primitive)10)) {
			_SmallBasicProgram.high_scores_text = Primitive.SetArrayValue(Shapes.AddText(_SmallBasicProgram.s + (Primitive)". " + File.ReadLine(_SmallBasicProgram.high_score_file, _SmallBasicProgram.s)), _SmallBasicProgram.high_scores_text, _SmallBasicProgram.s);
			Shapes.Zoom(Primitive.GetArrayValue(_SmallBasicProgram.high_scores_text, _SmallBasicProgram.s), (Primitive)1.5, (Primitive)1.5);
			Shapes.Move(Primitive.GetArrayValue(_SmallBasicProgram.high_scores_text, _SmallBasicProgram.s), _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)200, (Primitive)150 + _SmallBasicProgram.s * (Primitive)50);
			_SmallBasicProgram.s += (Primitive)1;
		}
	}
	
	/// <summary>
	/// Opens a popup over the high-score screen with a name box, a warning and OK and Cancel
	/// buttons. Nothing is written until OK, which button_clicked sends to high_score_update.
	/// </summary>
	internal static void submit_score_window()
	{
		GraphicsWindow.BrushColor = (Primitive)"Black";
		_SmallBasicProgram.submit_popup = Shapes.AddRectangle((Primitive)250, (Primitive)300);
		Shapes.Move(_SmallBasicProgram.submit_popup, _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)125, _SmallBasicProgram.gw_height / (Primitive)2 - (Primitive)100);
		_SmallBasicProgram.name = Controls.AddTextBox(_SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)85, _SmallBasicProgram.gw_height / (Primitive)2 - (Primitive)50);
		GraphicsWindow.BrushColor = (Primitive)"Yellow";
		_SmallBasicProgram.submit_text = Primitive.SetArrayValue(Shapes.AddText((Primitive)"Name"), _SmallBasicProgram.submit_text, (Primitive)"Name");
		Shapes.Move(Primitive.GetArrayValue(_SmallBasicProgram.submit_text, (Primitive)"Name"), _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)40, _SmallBasicProgram.gw_height / (Primitive)2 - (Primitive)80);
		_SmallBasicProgram.submit_text = Primitive.SetArrayValue(Shapes.AddText((Primitive)"If you continue your"), _SmallBasicProgram.submit_text, (Primitive)"Warning1");
		Shapes.Move(Primitive.GetArrayValue(_SmallBasicProgram.submit_text, (Primitive)"Warning1"), _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)110, _SmallBasicProgram.gw_height / (Primitive)2);
		_SmallBasicProgram.submit_text = Primitive.SetArrayValue(Shapes.AddText((Primitive)"score will be reset"), _SmallBasicProgram.submit_text, (Primitive)"Warning2");
		Shapes.Move(Primitive.GetArrayValue(_SmallBasicProgram.submit_text, (Primitive)"Warning2"), _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)100, _SmallBasicProgram.gw_height / (Primitive)2 + (Primitive)30);
		GraphicsWindow.BrushColor = (Primitive)"Black";
		// Padding spaces in the captions widen the buttons.
		_SmallBasicProgram.submit_score = Controls.AddButton((Primitive)"     OK     ", _SmallBasicProgram.gw_width / (Primitive)2, _SmallBasicProgram.gw_height / (Primitive)2 + (Primitive)140);
		_SmallBasicProgram.cancel_submit_score = Controls.AddButton((Primitive)"  Cancel  ", _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)110, _SmallBasicProgram.gw_height / (Primitive)2 + (Primitive)140);
	}
	
	/// <summary>
	/// Inserts score at the first rank whose stored score on line i + 10 is lower. On a freshly
	/// reset table, a score of 550 first beats 500 at rank 6: ranks 6 to 9 move down to 7 to 10,
	/// the old 100 drops out and rank 6 becomes the new entry. A score equal to a stored one goes
	/// below it.
	/// </summary>
	internal static void high_score_update()
	{
		_SmallBasicProgram.i = (Primitive)1;
		while (Primitive.ConvertToBoolean(_SmallBasicProgram.i <= (Primitive)10)) {
			// written stops any later rank from matching again. After the insert, rank i + 1 holds
			// the displaced entry, which is also lower than score. A score no higher than rank 10
			// matches nothing and writes nothing.
			if (Primitive.ConvertToBoolean(Primitive.op_And(File.ReadLine(_SmallBasicProgram.high_score_file, _SmallBasicProgram.i + (Primitive)10) < _SmallBasicProgram.score, _SmallBasicProgram.written == (Primitive)"False"))) {
				// Shifting runs from rank 9 back up to rank i, so each line is copied before it is
				// overwritten. Rank 10 is simply overwritten, and when i is 10 nothing needs to
				// move.
				if (Primitive.ConvertToBoolean(_SmallBasicProgram.i < (Primitive)10)) {
					_SmallBasicProgram.t = (Primitive)9;
					while (Primitive.ConvertToBoolean(_SmallBasicProgram.t >= _SmallBasicProgram.i)) {
						_SmallBasicProgram.move_score = File.ReadLine(_SmallBasicProgram.high_score_file, _SmallBasicProgram.t);
						File.WriteLine(_SmallBasicProgram.high_score_file, _SmallBasicProgram.t + (Primitive)1, _SmallBasicProgram.move_score);
						_SmallBasicProgram.move_score = File.ReadLine(_SmallBasicProgram.high_score_file, _SmallBasicProgram.t + (Primitive)10);
						File.WriteLine(_SmallBasicProgram.high_score_file, _SmallBasicProgram.t + (Primitive)11, _SmallBasicProgram.move_score);
						_SmallBasicProgram.t -= (Primitive)1;
					}
				}
				// The shown line joins the typed name and the score. The bare score goes ten lines
				// further down for later comparisons.
				File.WriteLine(_SmallBasicProgram.high_score_file, _SmallBasicProgram.i, Controls.GetTextBoxText(_SmallBasicProgram.name) + (Primitive)" .... " + _SmallBasicProgram.score);
				File.WriteLine(_SmallBasicProgram.high_score_file, _SmallBasicProgram.i + (Primitive)10, _SmallBasicProgram.score);
				_SmallBasicProgram.written = (Primitive)"True";
			}
			_SmallBasicProgram.i += (Primitive)1;
		}
		// Cleared so that the next submission can insert again.
		_SmallBasicProgram.written = (Primitive)"False";
	}
	
	/// <summary>
	/// One game tick. It settles the turbo state, reads the player's direction, takes one step (two
	/// under turbo), moves the computer once and then waits speed milliseconds. A crash calls
	/// game_over, which sets play_game to "False", and _Main notices once this method returns.
	/// </summary>
	internal static void play()
	{
		// During a boost, each tick with the timer above 0 uses one tick and gives two steps. The
		// tick on which the timer reaches 0 ends the boost with one step, uses up a boost and sets
		// the timer back to 10. So each boost gives 10 double-step ticks.
		if (Primitive.ConvertToBoolean(Primitive.op_And(_SmallBasicProgram.turbo == (Primitive)"True", _SmallBasicProgram.turbo_timer > (Primitive)0))) {
			_SmallBasicProgram.turbo_timer -= (Primitive)1;
			_SmallBasicProgram.turbo_run = (Primitive)2;
		} else if (Primitive.ConvertToBoolean(Primitive.op_And(_SmallBasicProgram.turbo == (Primitive)"True", _SmallBasicProgram.turbo_timer == (Primitive)0))) {
			_SmallBasicProgram.turbo = (Primitive)"False";
			_SmallBasicProgram.turbo_timer = (Primitive)10;
			_SmallBasicProgram.turbo_no -= (Primitive)1;
			_SmallBasicProgram.turbo_run = (Primitive)1;
		} else {
			_SmallBasicProgram.turbo = (Primitive)"False";
			_SmallBasicProgram.turbo_run = (Primitive)1;
		}
		// LastKey keeps the last key of any kind, so after P or Space it isn't an arrow name and
		// the old direction stays.
		if (Primitive.ConvertToBoolean(_SmallBasicProgram.first_go == (Primitive)"False")) {
			_SmallBasicProgram.key = GraphicsWindow.LastKey;
			if (Primitive.ConvertToBoolean(Primitive.op_Or(Primitive.op_Or(Primitive.op_Or(_SmallBasicProgram.key == (Primitive)"Up", _SmallBasicProgram.key == (Primitive)"Down"), _SmallBasicProgram.key == (Primitive)"Left"), _SmallBasicProgram.key == (Primitive)"Right"))) {
				_SmallBasicProgram.direction = _SmallBasicProgram.key;
			}
		}
		// turbo_run is 1 normally and 2 under turbo. It counts down to 0 here, which is why the
		// branches above set it fresh every tick.
		while (Primitive.ConvertToBoolean(_SmallBasicProgram.turbo_run > (Primitive)0)) {
			_SmallBasicProgram.move_no += (Primitive)1;
			// Each direction has two cases. If the request is the exact reverse of last_input, the
			// rider keeps going the old way and last_input stays as it is. Otherwise it steps as
			// asked and last_input is updated. Example: while moving Left, pressing Right still
			// takes 10 off player_x.
			if (Primitive.ConvertToBoolean(_SmallBasicProgram.direction == (Primitive)"Up")) {
				if (Primitive.ConvertToBoolean(_SmallBasicProgram.last_input != (Primitive)"Down")) {
					GraphicsWindow.BrushColor = (Primitive)"Cyan";
					// The new cell is checked with crash_detect before it is marked "Wall". The
					// other order would make every step crash on the rider's own new square.
					_SmallBasicProgram.player_y -= (Primitive)10;
					_SmallBasicProgram.crash_detect();
					GraphicsWindow.FillRectangle(_SmallBasicProgram.player_x, _SmallBasicProgram.player_y, (Primitive)10, (Primitive)10);
					Array.SetValue((Primitive)"Grid", _SmallBasicProgram.player_x + (Primitive)", " + _SmallBasicProgram.player_y, (Primitive)"Wall");
					_SmallBasicProgram.last_input = (Primitive)"Up";
				} else {
					GraphicsWindow.BrushColor = (Primitive)"Cyan";
					_SmallBasicProgram.player_y += (Primitive)10;
					GraphicsWindow.FillRectangle(_SmallBasicProgram.player_x, _SmallBasicProgram.player_y, (Primitive)10, (Primitive)10);
					_SmallBasicProgram.crash_detect();
					Array.SetValue((Primitive)"Grid", _SmallBasicProgram.player_x + (Primitive)", " + _SmallBasicProgram.player_y, (Primitive)"Wall");
				}
			} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.direction == (Primitive)"Down")) {
				if (Primitive.ConvertToBoolean(_SmallBasicProgram.last_input != (Primitive)"Up")) {
					GraphicsWindow.BrushColor = (Primitive)"Cyan";
					_SmallBasicProgram.player_y += (Primitive)10;
					_SmallBasicProgram.crash_detect();
					GraphicsWindow.FillRectangle(_SmallBasicProgram.player_x, _SmallBasicProgram.player_y, (Primitive)10, (Primitive)10);
					Array.SetValue((Primitive)"Grid", _SmallBasicProgram.player_x + (Primitive)", " + _SmallBasicProgram.player_y, (Primitive)"Wall");
					_SmallBasicProgram.last_input = (Primitive)"Down";
				} else {
					GraphicsWindow.BrushColor = (Primitive)"Cyan";
					_SmallBasicProgram.player_y -= (Primitive)10;
					_SmallBasicProgram.crash_detect();
					GraphicsWindow.FillRectangle(_SmallBasicProgram.player_x, _SmallBasicProgram.player_y, (Primitive)10, (Primitive)10);
					Array.SetValue((Primitive)"Grid", _SmallBasicProgram.player_x + (Primitive)", " + _SmallBasicProgram.player_y, (Primitive)"Wall");
				}
			} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.direction == (Primitive)"Right")) {
				if (Primitive.ConvertToBoolean(_SmallBasicProgram.last_input != (Primitive)"Left")) {
					GraphicsWindow.BrushColor = (Primitive)"Cyan";
					_SmallBasicProgram.player_x += (Primitive)10;
					_SmallBasicProgram.crash_detect();
					GraphicsWindow.FillRectangle(_SmallBasicProgram.player_x, _SmallBasicProgram.player_y, (Primitive)10, (Primitive)10);
					Array.SetValue((Primitive)"Grid", _SmallBasicProgram.player_x + (Primitive)", " + _SmallBasicProgram.player_y, (Primitive)"Wall");
					_SmallBasicProgram.last_input = (Primitive)"Right";
				} else {
					GraphicsWindow.BrushColor = (Primitive)"Cyan";
					_SmallBasicProgram.player_x -= (Primitive)10;
					_SmallBasicProgram.crash_detect();
					GraphicsWindow.FillRectangle(_SmallBasicProgram.player_x, _SmallBasicProgram.player_y, (Primitive)10, (Primitive)10);
					Array.SetValue((Primitive)"Grid", _SmallBasicProgram.player_x + (Primitive)", " + _SmallBasicProgram.player_y, (Primitive)"Wall");
				}
			} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.direction == (Primitive)"Left")) {
				if (Primitive.ConvertToBoolean(_SmallBasicProgram.last_input != (Primitive)"Right")) {
					GraphicsWindow.BrushColor = (Primitive)"Cyan";
					_SmallBasicProgram.player_x -= (Primitive)10;
					_SmallBasicProgram.crash_detect();
					GraphicsWindow.FillRectangle(_SmallBasicProgram.player_x, _SmallBasicProgram.player_y, (Primitive)10, (Primitive)10);
					Array.SetValue((Primitive)"Grid", _SmallBasicProgram.player_x + (Primitive)", " + _SmallBasicProgram.player_y, (Primitive)"Wall");
					_SmallBasicProgram.last_input = (Primitive)"Left";
				} else {
					GraphicsWindow.BrushColor = (Primitive)"Cyan";
					_SmallBasicProgram.player_x += (Primitive)10;
					_SmallBasicProgram.crash_detect();
					GraphicsWindow.FillRectangle(_SmallBasicProgram.player_x, _SmallBasicProgram.player_y, (Primitive)10, (Primitive)10);
					Array.SetValue((Primitive)"Grid", _SmallBasicProgram.player_x + (Primitive)", " + _SmallBasicProgram.player_y, (Primitive)"Wall");
				}
			}
			_SmallBasicProgram.turbo_run -= (Primitive)1;
		}
		// The computer moves once per tick even during a boost, so a boost gives the player two
		// cells for each one of the computer's.
		_SmallBasicProgram.computer();
		// This wait sets the pace of the game, because _Main calls play back to back.
		Program.Delay(_SmallBasicProgram.speed);
	}
	
	internal static void crash_detect()
	{
		// Any value other than "Empty" counts as a crash. That covers a "Wall" cell and any key
		// never set in "Grid", such as a cell past the border at x = 0 or y = 35.
		if (Primitive.ConvertToBoolean(Array.GetValue((Primitive)"Grid", _SmallBasicProgram.player_x + (Primitive)", " + _SmallBasicProgram.player_y) != (Primitive)"Empty")) {
			_SmallBasicProgram.player_crashed = (Primitive)"True";
			_SmallBasicProgram.game_over();
			// The crash ends the player's steps for this tick, so a turbo's second step can't end
			// the round again.
			_SmallBasicProgram.turbo_run = (Primitive)0;
		}
	}
	
	internal static void pause_menu()
	{
		// Stops the play loop and shows a pause panel built from the same box, text and button
		// fields game_over uses, so button_clicked and key_down can close either panel the same
		// way. This panel has Continue in place of Play Again.
		_SmallBasicProgram.play_game = (Primitive)"False";
		GraphicsWindow.BrushColor = (Primitive)"Black";
		_SmallBasicProgram.restart_box = Shapes.AddRectangle((Primitive)200, (Primitive)250);
		Shapes.Move(_SmallBasicProgram.restart_box, _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)100, _SmallBasicProgram.gw_height / (Primitive)2 - (Primitive)150);
		GraphicsWindow.BrushColor = (Primitive)"White";
		_SmallBasicProgram.game_over_text = Shapes.AddText((Primitive)"Game Paused");
		Shapes.Zoom(_SmallBasicProgram.game_over_text, (Primitive)1.3, (Primitive)1.3);
		Shapes.Move(_SmallBasicProgram.game_over_text, _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)65, _SmallBasicProgram.gw_height / (Primitive)2 - (Primitive)145);
		GraphicsWindow.BrushColor = (Primitive)"Black";
		_SmallBasicProgram.continue_button = Controls.AddButton((Primitive)" Continue  ", _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)60, _SmallBasicProgram.gw_height / (Primitive)2 - (Primitive)80);
		_SmallBasicProgram.quit_game_button = Controls.AddButton((Primitive)"Quit  Game", _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)60, _SmallBasicProgram.gw_height / (Primitive)2 + (Primitive)20);
		_SmallBasicProgram.main_menu_button = Controls.AddButton((Primitive)"Main Menu", _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)60, _SmallBasicProgram.gw_height / (Primitive)2 - (Primitive)30);
		GraphicsWindow.BrushColor = (Primitive)"Red";
	}
	
	internal static void game_over()
	{
		// The player's crash is checked first. Only one crashed flag is handled per call, and it
		// is cleared here.
		if (Primitive.ConvertToBoolean(_SmallBasicProgram.player_crashed == (Primitive)"True")) {
			_SmallBasicProgram.score_comp += (Primitive)1;
			// Example at Fast: a loss takes 50 off score and a win adds 50, so score can go below
			// zero.
			_SmallBasicProgram.score -= _SmallBasicProgram.difficulty_bonus;
			_SmallBasicProgram.player_crashed = (Primitive)"False";
		} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.computer_crashed == (Primitive)"True")) {
			_SmallBasicProgram.score_player += (Primitive)1;
			_SmallBasicProgram.score += _SmallBasicProgram.difficulty_bonus;
			_SmallBasicProgram.computer_crashed = (Primitive)"False";
		}
		GraphicsWindow.BrushColor = (Primitive)"Yellow";
		GraphicsWindow.FontSize = (Primitive)20;
		// The labels are replaced rather than edited: the old shape is removed and a new one is
		// added with the new count.
		Shapes.Remove(_SmallBasicProgram.cscore_display);
		_SmallBasicProgram.cscore_display = Shapes.AddText((Primitive)"Computer : " + _SmallBasicProgram.score_comp);
		Shapes.Move(_SmallBasicProgram.cscore_display, (Primitive)10, (Primitive)5);
		GraphicsWindow.BrushColor = (Primitive)"Cyan";
		Shapes.Remove(_SmallBasicProgram.pscore_display);
		_SmallBasicProgram.pscore_display = Shapes.AddText((Primitive)"You : " + _SmallBasicProgram.score_player);
		Shapes.Move(_SmallBasicProgram.pscore_display, _SmallBasicProgram.gw_width - (Primitive)90, (Primitive)5);
		// Stopping play here means _Main leaves its inner loop when the current play call returns.
		_SmallBasicProgram.play_game = (Primitive)"False";
		GraphicsWindow.BrushColor = (Primitive)"Black";
		_SmallBasicProgram.restart_box = Shapes.AddRectangle((Primitive)200, (Primitive)250);
		Shapes.Move(_SmallBasicProgram.restart_box, _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)100, _SmallBasicProgram.gw_height / (Primitive)2 - (Primitive)150);
		GraphicsWindow.BrushColor = (Primitive)"White";
		_SmallBasicProgram.game_over_text = Shapes.AddText((Primitive)"Game Over");
		Shapes.Zoom(_SmallBasicProgram.game_over_text, (Primitive)1.5, (Primitive)1.5);
		Shapes.Move(_SmallBasicProgram.game_over_text, _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)55, _SmallBasicProgram.gw_height / (Primitive)2 - (Primitive)145);
		GraphicsWindow.BrushColor = (Primitive)"Black";
		// These buttons lead to restart, startmenu or Program.End through button_clicked.
		_SmallBasicProgram.restart_button = Controls.AddButton((Primitive)"Play Again", _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)60, _SmallBasicProgram.gw_height / (Primitive)2 - (Primitive)80);
		_SmallBasicProgram.quit_game_button = Controls.AddButton((Primitive)"Quit Game", _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)60, _SmallBasicProgram.gw_height / (Primitive)2 + (Primitive)20);
		_SmallBasicProgram.main_menu_button = Controls.AddButton((Primitive)"Main Menu", _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)60, _SmallBasicProgram.gw_height / (Primitive)2 - (Primitive)30);
		GraphicsWindow.BrushColor = (Primitive)"Red";
	}
	
	/// <summary>
	/// Sets up a new round after GraphicsWindow.Clear: it resets positions, direction and turbos,
	/// redraws the border and top bar, and marks every cell "Empty" except the two start cells.
	/// Round counts, score and the opacity fields are kept, and speed is derived from the opacity
	/// fields.
	/// </summary>
	internal static void restart()
	{
		_SmallBasicProgram.first_go = (Primitive)"True";
		_SmallBasicProgram.last_input = (Primitive)"None";
		_SmallBasicProgram.direction = (Primitive)"Left";
		_SmallBasicProgram.player_x = (Primitive)800;
		_SmallBasicProgram.player_y = (Primitive)375;
		_SmallBasicProgram.computer_x = (Primitive)200;
		_SmallBasicProgram.computer_y = (Primitive)375;
		_SmallBasicProgram.turbo = (Primitive)"False";
		_SmallBasicProgram.turbo_no = (Primitive)3;
		_SmallBasicProgram.turbo_timer = (Primitive)10;
		_SmallBasicProgram.turbo_run = (Primitive)1;
		_SmallBasicProgram.pause = (Primitive)"False";
		GraphicsWindow.PenWidth = (Primitive)10;
		GraphicsWindow.PenColor = (Primitive)"PaleTurquoise";
		GraphicsWindow.DrawRectangle((Primitive)5, (Primitive)40, _SmallBasicProgram.gw_width, _SmallBasicProgram.gw_height - (Primitive)35);
		GraphicsWindow.BrushColor = (Primitive)"Yellow";
		GraphicsWindow.FontSize = (Primitive)20;
		_SmallBasicProgram.cscore_display = Shapes.AddText((Primitive)"Computer : " + _SmallBasicProgram.score_comp);
		Shapes.Move(_SmallBasicProgram.cscore_display, (Primitive)10, (Primitive)5);
		GraphicsWindow.BrushColor = (Primitive)"Cyan";
		_SmallBasicProgram.pscore_display = Shapes.AddText((Primitive)"You : " + _SmallBasicProgram.score_player);
		Shapes.Move(_SmallBasicProgram.pscore_display, _SmallBasicProgram.gw_width - (Primitive)90, (Primitive)5);
		GraphicsWindow.FontSize = (Primitive)20;
		GraphicsWindow.DrawBoundText(_SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)190, (Primitive)10, (Primitive)120, (Primitive)"Turbos ");
		_SmallBasicProgram.turbo_1 = Shapes.AddText((Primitive)"I");
		_SmallBasicProgram.turbo_2 = Shapes.AddText((Primitive)"I");
		_SmallBasicProgram.turbo_3 = Shapes.AddText((Primitive)"I");
		Shapes.Move(_SmallBasicProgram.turbo_1, _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)110, (Primitive)10);
		Shapes.Move(_SmallBasicProgram.turbo_2, _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)100, (Primitive)10);
		Shapes.Move(_SmallBasicProgram.turbo_3, _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)90, (Primitive)10);
		GraphicsWindow.FontSize = (Primitive)20;
		GraphicsWindow.DrawBoundText(_SmallBasicProgram.gw_width / (Primitive)2 + (Primitive)20, (Primitive)10, (Primitive)120, (Primitive)"Speed : ");
		_SmallBasicProgram.speed_slow = Shapes.AddText((Primitive)"Slow");
		_SmallBasicProgram.speed_medium = Shapes.AddText((Primitive)"Medium");
		_SmallBasicProgram.speed_fast = Shapes.AddText((Primitive)"Fast");
		_SmallBasicProgram.speed_extreme = Shapes.AddText((Primitive)"Extreme");
		Shapes.Move(_SmallBasicProgram.speed_slow, _SmallBasicProgram.gw_width / (Primitive)2 + (Primitive)100, (Primitive)10);
		Shapes.Move(_SmallBasicProgram.speed_medium, _SmallBasicProgram.gw_width / (Primitive)2 + (Primitive)100, (Primitive)10);
		Shapes.Move(_SmallBasicProgram.speed_fast, _SmallBasicProgram.gw_width / (Primitive)2 + (Primitive)100, (Primitive)10);
		Shapes.Move(_SmallBasicProgram.speed_extreme, _SmallBasicProgram.gw_width / (Primitive)2 + (Primitive)100, (Primitive)10);
		// All four labels are hidden first, then the one whose opacity field is 100 is shown and
		// speed is set to match. If none is 100, the else branch picks Extreme.
		Shapes.HideShape(_SmallBasicProgram.speed_medium);
		Shapes.HideShape(_SmallBasicProgram.speed_slow);
		Shapes.HideShape(_SmallBasicProgram.speed_fast);
		Shapes.HideShape(_SmallBasicProgram.speed_extreme);
		if (Primitive.ConvertToBoolean(_SmallBasicProgram.slow_opacity == (Primitive)100)) {
			Shapes.ShowShape(_SmallBasicProgram.speed_slow);
			_SmallBasicProgram.speed = (Primitive)150;
		} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.medium_opacity == (Primitive)100)) {
			Shapes.ShowShape(_SmallBasicProgram.speed_medium);
			_SmallBasicProgram.speed = (Primitive)100;
		} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.fast_opacity == (Primitive)100)) {
			Shapes.ShowShape(_SmallBasicProgram.speed_fast);
			_SmallBasicProgram.speed = (Primitive)50;
		} else {
			Shapes.ShowShape(_SmallBasicProgram.speed_extreme);
			_SmallBasicProgram.speed = (Primitive)25;
		}
		GraphicsWindow.BrushColor = (Primitive)"Black";
		GraphicsWindow.PenColor = (Primitive)"Black";
		_SmallBasicProgram.loading_background = Shapes.AddRectangle(_SmallBasicProgram.gw_width + (Primitive)10, _SmallBasicProgram.gw_height + (Primitive)10);
		GraphicsWindow.BrushColor = (Primitive)"Yellow";
		_SmallBasicProgram.loading_text = Shapes.AddText((Primitive)"Loading...");
		Shapes.Move(_SmallBasicProgram.loading_text, _SmallBasicProgram.gw_width / (Primitive)2 - (Primitive)20, _SmallBasicProgram.gw_height / (Primitive)2);
		_SmallBasicProgram.tron_logo = Shapes.AddImage(_SmallBasicProgram.logo_path);
		Shapes.Zoom(_SmallBasicProgram.tron_logo, (Primitive)0.5, (Primitive)0.5);
		Shapes.Move(_SmallBasicProgram.tron_logo, -(Primitive)100, -(Primitive)150);
		GraphicsWindow.PenColor = (Primitive)"DimGray";
		GraphicsWindow.PenWidth = (Primitive)1 / (Primitive)6;
		// Rebuilds the grid the same way init does. Every cell is set back to "Empty", which wipes
		// the last round's walls from "Grid".
		_SmallBasicProgram.t = (Primitive)45;
		while (Primitive.ConvertToBoolean(_SmallBasicProgram.t <= _SmallBasicProgram.gw_height - (Primitive)10)) {
			_SmallBasicProgram.i = (Primitive)10;
			while (Primitive.ConvertToBoolean(_SmallBasicProgram.i <= _SmallBasicProgram.gw_width - (Primitive)10)) {
				GraphicsWindow.DrawRectangle(_SmallBasicProgram.i, _SmallBasicProgram.t, (Primitive)10, (Primitive)10);
				Array.SetValue((Primitive)"Grid", _SmallBasicProgram.i + (Primitive)", " + _SmallBasicProgram.t, (Primitive)"Empty");
				_SmallBasicProgram.i += (Primitive)10;
			}
			_SmallBasicProgram.t += (Primitive)10;
		}
		GraphicsWindow.BrushColor = (Primitive)"Cyan";
		GraphicsWindow.FillRectangle((Primitive)800, (Primitive)375, (Primitive)10, (Primitive)10);
		Array.SetValue((Primitive)"Grid", (Primitive)"800, 375", (Primitive)"Wall");
		GraphicsWindow.BrushColor = (Primitive)"Yellow";
		GraphicsWindow.FillRectangle((Primitive)200, (Primitive)375, (Primitive)10, (Primitive)10);
		Array.SetValue((Primitive)"Grid", (Primitive)"200, 375", (Primitive)"Wall");
		Shapes.Remove(_SmallBasicProgram.loading_background);
		Shapes.Remove(_SmallBasicProgram.loading_text);
		Shapes.Remove(_SmallBasicProgram.tron_logo);
		// Play starts as soon as the grid is ready, and the bell marks the start.
		_SmallBasicProgram.play_game = (Primitive)"True";
		Sound.PlayBellRing();
	}
	
	/// <summary>
	/// Moves the computer one cell per tick by a fixed order of preferences. It reads the four
	/// neighbours from "Grid", works out where the player lies, and picks a branch by that
	/// position. Each branch tries up to three cells in order and takes the fourth unchecked. Every
	/// branch ends the same way: crash_detect_comp on the new cell, then paint it yellow and mark
	/// it "Wall".
	/// </summary>
	internal static void computer()
	{
		// Neighbour keys use the same "x, y" form as the grid: from 200, 375 the cell above is
		// "200, 365".
		_SmallBasicProgram.up_free = Array.GetValue((Primitive)"Grid", _SmallBasicProgram.computer_x + (Primitive)", " + (_SmallBasicProgram.computer_y - (Primitive)10));
		_SmallBasicProgram.down_free = Array.GetValue((Primitive)"Grid", _SmallBasicProgram.computer_x + (Primitive)", " + (_SmallBasicProgram.computer_y + (Primitive)10));
		_SmallBasicProgram.left_free = Array.GetValue((Primitive)"Grid", _SmallBasicProgram.computer_x - (Primitive)10 + (Primitive)", " + _SmallBasicProgram.computer_y);
		_SmallBasicProgram.right_free = Array.GetValue((Primitive)"Grid", _SmallBasicProgram.computer_x + (Primitive)10 + (Primitive)", " + _SmallBasicProgram.computer_y);
		// Sharing a column gives angle 0, which also avoids dividing by zero.
		if (Primitive.ConvertToBoolean(_SmallBasicProgram.player_x == _SmallBasicProgram.computer_x)) {
			_SmallBasicProgram.angle = (Primitive)0;
		} else {
			// Example: with the computer at 200, 300 and the player at 300, 400, the ratio is 100
			// / 100 = 1. That is inside the band, with the player down and to the right, so the
			// first branch tries right, down, left and then up.
			_SmallBasicProgram.angle = Math.Abs(_SmallBasicProgram.player_y - _SmallBasicProgram.computer_y) / Math.Abs(_SmallBasicProgram.player_x - _SmallBasicProgram.computer_x);
		}
		// Player below and to the right, within the ratio band: right first, then down.
		if (Primitive.ConvertToBoolean(Primitive.op_And(Primitive.op_And(Primitive.op_And(_SmallBasicProgram.angle > (Primitive)0.57, _SmallBasicProgram.angle < (Primitive)1.76), _SmallBasicProgram.computer_x < _SmallBasicProgram.player_x), _SmallBasicProgram.computer_y < _SmallBasicProgram.player_y))) {
			GraphicsWindow.BrushColor = (Primitive)"Yellow";
			if (Primitive.ConvertToBoolean(_SmallBasicProgram.right_free == (Primitive)"Empty")) {
				_SmallBasicProgram.computer_x += (Primitive)10;
			} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.down_free == (Primitive)"Empty")) {
				_SmallBasicProgram.computer_y += (Primitive)10;
			} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.left_free == (Primitive)"Empty")) {
				_SmallBasicProgram.computer_x -= (Primitive)10;
			} else {
				_SmallBasicProgram.computer_y -= (Primitive)10;
			}
			_SmallBasicProgram.crash_detect_comp();
			GraphicsWindow.FillRectangle(_SmallBasicProgram.computer_x, _SmallBasicProgram.computer_y, (Primitive)10, (Primitive)10);
			Array.SetValue((Primitive)"Grid", _SmallBasicProgram.computer_x + (Primitive)", " + _SmallBasicProgram.computer_y, (Primitive)"Wall");
		} else if (Primitive.ConvertToBoolean(Primitive.op_And(Primitive.op_And(Primitive.op_And(_SmallBasicProgram.angle > (Primitive)0.57, _SmallBasicProgram.angle < (Primitive)1.76), _SmallBasicProgram.computer_x > _SmallBasicProgram.player_x), _SmallBasicProgram.computer_y < _SmallBasicProgram.player_y))) {
			GraphicsWindow.BrushColor = (Primitive)"Yellow";
			if (Primitive.ConvertToBoolean(_SmallBasicProgram.left_free == (Primitive)"Empty")) {
				_SmallBasicProgram.computer_x -= (Primitive)10;
			} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.down_free == (Primitive)"Empty")) {
				_SmallBasicProgram.computer_y += (Primitive)10;
			} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.up_free == (Primitive)"Empty")) {
				_SmallBasicProgram.computer_y -= (Primitive)10;
			} else {
				_SmallBasicProgram.computer_x += (Primitive)10;
			}
			_SmallBasicProgram.crash_detect_comp();
			GraphicsWindow.FillRectangle(_SmallBasicProgram.computer_x, _SmallBasicProgram.computer_y, (Primitive)10, (Primitive)10);
			Array.SetValue((Primitive)"Grid", _SmallBasicProgram.computer_x + (Primitive)", " + _SmallBasicProgram.computer_y, (Primitive)"Wall");
		} else if (Primitive.ConvertToBoolean(Primitive.op_And(Primitive.op_And(Primitive.op_And(_SmallBasicProgram.angle > (Primitive)0.57, _SmallBasicProgram.angle < (Primitive)1.76), _SmallBasicProgram.computer_x > _SmallBasicProgram.player_x), _SmallBasicProgram.computer_y > _SmallBasicProgram.player_y))) {
			GraphicsWindow.BrushColor = (Primitive)"Yellow";
			if (Primitive.ConvertToBoolean(_SmallBasicProgram.left_free == (Primitive)"Empty")) {
				_SmallBasicProgram.computer_x -= (Primitive)10;
			} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.up_free == (Primitive)"Empty")) {
				_SmallBasicProgram.computer_y -= (Primitive)10;
			} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.down_free == (Primitive)"Empty")) {
				_SmallBasicProgram.computer_y += (Primitive)10;
			} else {
				_SmallBasicProgram.computer_x += (Primitive)10;
			}
			_SmallBasicProgram.crash_detect_comp();
			GraphicsWindow.FillRectangle(_SmallBasicProgram.computer_x, _SmallBasicProgram.computer_y, (Primitive)10, (Primitive)10);
			Array.SetValue((Primitive)"Grid", _SmallBasicProgram.computer_x + (Primitive)", " + _SmallBasicProgram.computer_y, (Primitive)"Wall");
		} else if (Primitive.ConvertToBoolean(Primitive.op_And(Primitive.op_And(Primitive.op_And(_SmallBasicProgram.angle > (Primitive)0.57, _SmallBasicProgram.angle < (Primitive)1.76), _SmallBasicProgram.computer_x < _SmallBasicProgram.player_x), _SmallBasicProgram.computer_y < _SmallBasicProgram.player_y))) {
			GraphicsWindow.BrushColor = (Primitive)"Yellow";
			if (Primitive.ConvertToBoolean(_SmallBasicProgram.right_free == (Primitive)"Empty")) {
				_SmallBasicProgram.computer_x += (Primitive)10;
			} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.up_free == (Primitive)"Empty")) {
				_SmallBasicProgram.computer_y -= (Primitive)10;
			} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.down_free == (Primitive)"Empty")) {
				_SmallBasicProgram.computer_y += (Primitive)10;
			} else {
				_SmallBasicProgram.computer_x -= (Primitive)10;
			}
			_SmallBasicProgram.crash_detect_comp();
			GraphicsWindow.FillRectangle(_SmallBasicProgram.computer_x, _SmallBasicProgram.computer_y, (Primitive)10, (Primitive)10);
			Array.SetValue((Primitive)"Grid", _SmallBasicProgram.computer_x + (Primitive)", " + _SmallBasicProgram.computer_y, (Primitive)"Wall");
		} else if (Primitive.ConvertToBoolean(Primitive.op_And(Primitive.op_And(Primitive.op_Or(_SmallBasicProgram.angle > (Primitive)0.57, _SmallBasicProgram.angle < (Primitive)1.76), _SmallBasicProgram.computer_x < _SmallBasicProgram.player_x), _SmallBasicProgram.computer_y > _SmallBasicProgram.player_y))) {
			GraphicsWindow.BrushColor = (Primitive)"Yellow";
			if (Primitive.ConvertToBoolean(_SmallBasicProgram.right_free == (Primitive)"Empty")) {
				_SmallBasicProgram.computer_x += (Primitive)10;
			} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.up_free == (Primitive)"Empty")) {
				_SmallBasicProgram.computer_y -= (Primitive)10;
			} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.down_free == (Primitive)"Empty")) {
				_SmallBasicProgram.computer_y += (Primitive)10;
			} else {
				_SmallBasicProgram.computer_x -= (Primitive)10;
			}
			_SmallBasicProgram.crash_detect_comp();
			GraphicsWindow.FillRectangle(_SmallBasicProgram.computer_x, _SmallBasicProgram.computer_y, (Primitive)10, (Primitive)10);
			Array.SetValue((Primitive)"Grid", _SmallBasicProgram.computer_x + (Primitive)", " + _SmallBasicProgram.computer_y, (Primitive)"Wall");
		} else if (Primitive.ConvertToBoolean(Primitive.op_And(Primitive.op_And(Primitive.op_Or(_SmallBasicProgram.angle > (Primitive)0.57, _SmallBasicProgram.angle < (Primitive)1.76), _SmallBasicProgram.computer_x > _SmallBasicProgram.player_x), _SmallBasicProgram.computer_y > _SmallBasicProgram.player_y))) {
			GraphicsWindow.BrushColor = (Primitive)"Yellow";
			if (Primitive.ConvertToBoolean(_SmallBasicProgram.left_free == (Primitive)"Empty")) {
				_SmallBasicProgram.computer_x -= (Primitive)10;
			} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.up_free == (Primitive)"Empty")) {
				_SmallBasicProgram.computer_y -= (Primitive)10;
			} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.down_free == (Primitive)"Empty")) {
				_SmallBasicProgram.computer_y += (Primitive)10;
			} else {
				_SmallBasicProgram.computer_x += (Primitive)10;
			}
			_SmallBasicProgram.crash_detect_comp();
			GraphicsWindow.FillRectangle(_SmallBasicProgram.computer_x, _SmallBasicProgram.computer_y, (Primitive)10, (Primitive)10);
			Array.SetValue((Primitive)"Grid", _SmallBasicProgram.computer_x + (Primitive)", " + _SmallBasicProgram.computer_y, (Primitive)"Wall");
		} else if (Primitive.ConvertToBoolean(Primitive.op_And(Primitive.op_And(Primitive.op_Or(_SmallBasicProgram.angle > (Primitive)0.57, _SmallBasicProgram.angle < (Primitive)1.76), _SmallBasicProgram.computer_x < _SmallBasicProgram.player_x), _SmallBasicProgram.computer_y < _SmallBasicProgram.player_y))) {
			GraphicsWindow.BrushColor = (Primitive)"Yellow";
			if (Primitive.ConvertToBoolean(_SmallBasicProgram.right_free == (Primitive)"Empty")) {
				_SmallBasicProgram.computer_x += (Primitive)10;
			} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.down_free == (Primitive)"Empty")) {
				_SmallBasicProgram.computer_y += (Primitive)10;
			} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.up_free == (Primitive)"Empty")) {
				_SmallBasicProgram.computer_y -= (Primitive)10;
			} else {
				_SmallBasicProgram.computer_x -= (Primitive)10;
			}
			_SmallBasicProgram.crash_detect_comp();
			GraphicsWindow.FillRectangle(_SmallBasicProgram.computer_x, _SmallBasicProgram.computer_y, (Primitive)10, (Primitive)10);
			Array.SetValue((Primitive)"Grid", _SmallBasicProgram.computer_x + (Primitive)", " + _SmallBasicProgram.computer_y, (Primitive)"Wall");
		} else if (Primitive.ConvertToBoolean(Primitive.op_And(Primitive.op_And(Primitive.op_Or(_SmallBasicProgram.angle > (Primitive)0.57, _SmallBasicProgram.angle < (Primitive)1.76), _SmallBasicProgram.computer_x > _SmallBasicProgram.player_x), _SmallBasicProgram.computer_y < _SmallBasicProgram.player_y))) {
			GraphicsWindow.BrushColor = (Primitive)"Yellow";
			if (Primitive.ConvertToBoolean(_SmallBasicProgram.left_free == (Primitive)"Empty")) {
				_SmallBasicProgram.computer_x -= (Primitive)10;
			} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.down_free == (Primitive)"Empty")) {
				_SmallBasicProgram.computer_y += (Primitive)10;
			} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.up_free == (Primitive)"Empty")) {
				_SmallBasicProgram.computer_y -= (Primitive)10;
			} else {
				_SmallBasicProgram.computer_x += (Primitive)10;
			}
			_SmallBasicProgram.crash_detect_comp();
			GraphicsWindow.FillRectangle(_SmallBasicProgram.computer_x, _SmallBasicProgram.computer_y, (Primitive)10, (Primitive)10);
			Array.SetValue((Primitive)"Grid", _SmallBasicProgram.computer_x + (Primitive)", " + _SmallBasicProgram.computer_y, (Primitive)"Wall");
		} else {
			GraphicsWindow.BrushColor = (Primitive)"Yellow";
			if (Primitive.ConvertToBoolean(_SmallBasicProgram.right_free == (Primitive)"Empty")) {
				_SmallBasicProgram.computer_x += (Primitive)10;
			} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.up_free == (Primitive)"Empty")) {
				_SmallBasicProgram.computer_y -= (Primitive)10;
			} else if (Primitive.ConvertToBoolean(_SmallBasicProgram.down_free == (Primitive)"Empty")) {
				_SmallBasicProgram.computer_y += (Primitive)10;
			} else {
				_SmallBasicProgram.computer_x -= (Primitive)10;
			}
			// The fourth direction is taken without a check, so when all four neighbours are walls
			// the move crashes here.
			_SmallBasicProgram.crash_detect_comp();
			GraphicsWindow.FillRectangle(_SmallBasicProgram.computer_x, _SmallBasicProgram.computer_y, (Primitive)10, (Primitive)10);
			Array.SetValue((Primitive)"Grid", _SmallBasicProgram.computer_x + (Primitive)", " + _SmallBasicProgram.computer_y, (Primitive)"Wall");
		}
	}
	
	internal static void crash_detect_comp()
	{
		// Same test as crash_detect, applied to the computer's cell. A crash sets computer_crashed
		// and calls game_over, which gives the round to the player. The calling branch then still
		// paints and marks the cell.
		if (Primitive.ConvertToBoolean(Array.GetValue((Primitive)"Grid", _SmallBasicProgram.computer_x + (Primitive)", " + _SmallBasicProgram.computer_y) != (Primitive)"Empty")) {
			_SmallBasicProgram.computer_crashed = (Primitive)"True";
			_SmallBasicProgram.game_over();
		}
	}
}
