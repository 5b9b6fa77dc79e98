/*
 * Draws an immediate-mode settings panel for rebinding input. The panel stays collapsed to a title
 * bar until it is opened. When open, it lists every interface matched by the "showinmenu" alias,
 * with up to three source slots each. A slot is rebound either by a live scan through
 * GInputManager.startInputScan or by picking one of the interface's "choice"/"choiceN" config
 * values. OnGUI rebuilds everything on each GUI pass: it opens a group, handles Escape, draws the
 * title and X button, then draws either the interface table or a choice list inside a scroll view.
 * Which of these screens appears depends on whether currentlyScanningInterface or
 * currentlyChoosingInterface is set.
 */
using UnityEngine;
using com.cytanor.InputManager;

// This GUI renders material to choose different input sources for each defined input interface.

public class GInputMenu : MonoBehaviour
{
	/// <summary>
	/// Extra left offset for the scroll area, added on top of wholeRowOuterLeftMarginPixels.
	/// </summary>
	public float bodyRowOuterMarginLeftPixels = 0;
	
	/// <summary>
	/// When true, a fourth cell is drawn after the third column, showing "source3" and bound to
	/// slot 3.
	/// </summary>
	public bool showFourthColumn = false;
	/// <summary>
	/// Percent of mainWidth left empty before the name column; it seeds the running x offset that
	/// every later column builds on.
	/// </summary>
	public float firstColumnLeftMarginPercentage = 0;

	/// <summary>
	/// Set to true each time Escape toggles menuOpened, whether that opens or closes the menu;
	/// nothing in this class sets it back to false.
	/// </summary>
	public static bool menuClosedByKey = false;
	public static bool allowLockMouse = false;
	
	/// <summary>
	/// Static, so every GInputMenu instance shares one open/closed state.
	/// </summary>
	public static bool menuOpened = false;
	
	/// <summary>
	/// Interface whose slot is being bound by a live scan, or null. While it is set, the body is
	/// replaced by help text and the X button is hidden.
	/// </summary>
	private string currentlyScanningInterface = null;
	/// <summary>
	/// Slot number 1 to 3 of the scanned interface; reset to 0 when the scan screen is left by a
	/// click.
	/// </summary>
	private int currentlyScanningInterfaceIndex = 0;
	
	/// <summary>
	/// Interface whose choice list replaces the table, or null.
	/// </summary>
	private string currentlyChoosingInterface = null;
	/// <summary>
	/// When true, the choice list gets an extra row that starts a scan. Clicking a slot of an
	/// "onlychoices" interface sets it; the "..." button clears it.
	/// </summary>
	private bool currentlyChoosingInterfaceAlt = false;
	/// <summary>
	/// Slot number 1 to 3 that a picked choice is written to, as "source&lt;index&gt;".
	/// </summary>
	private int currentlyChoosingInterfaceIndex = 0;
	
	/// <summary>
	/// Realtime of the last handled Escape, used by the 0.3 s debounce in OnGUI.
	/// </summary>
	private float lastTimeEscape = 0;
	/// <summary>
	/// With headShowXButton on, the title is still drawn as a button but its click is dropped, so
	/// only the X button reacts; otherwise the title's own click is returned.
	/// </summary>
	protected bool renderTitle_menuScanning(Rect position, string text, string interfaceName)
	{
		if (!headShowXButton)
			return GUI.Button(position, text);
		else 
		{
			GUI.Button(position, text);
			return false;
		}
	}
	protected void renderTitle_menuScanningHelp(Rect position, string text, string interfaceName)
	{
		GUI.Label(position, text);
	}
	/// <summary>
	/// Same click rule as renderTitle_menuScanning.
	/// </summary>
	protected bool renderTitle_menuChoosing(Rect position, string text, string interfaceName)
	{
		if (!headShowXButton)
			return GUI.Button(position, text);
		else 
		{
			GUI.Button(position, text);
			return false;
		}
	}
	/// <summary>
	/// Same click rule as renderTitle_menuScanning.
	/// </summary>
	protected bool renderTitle_menuOpened(Rect position, string text)
	{
		if (!headShowXButton)
			return GUI.Button(position, text);
		else 
		{
			GUI.Button(position, text);
			return false;
		}
	}
	/// <summary>
	/// Always returns the click: OnGUI calls this only when not open, not choosing and not
	/// scanning, where no X button is drawn, so the title is the only way to open the menu by
	/// mouse.
	/// </summary>
	protected bool renderTitle_menuClosed(Rect position, string text)
	{
		return GUI.Button(position, text);
	}
	protected bool renderTitle_buttonX(Rect position, string text)
	{
		return GUI.Button(position, text);
	}
	
	/// <summary>
	/// GUI.BeginGroup makes every Rect drawn before renderMenuEnd relative to the panel's top-left
	/// corner. With an outside scrollbar the background box is narrowed by the scroll column width
	/// and adjusted by the head delta; with defaults that gives 360 - 16 - 4 = 340 px.
	/// </summary>
	protected void renderMenuBegin(Rect position, bool opened)
	{
		GUI.BeginGroup (position);
		GUI.Box(new Rect(0, 0, position.width - (scrollColumnOutside ? scrollColumnWidthPixels : 0) + (scrollColumnOutside ? scrollColumnOutsideHeadDeltaPixels : 0), position.height), string.Empty);
	}
	/// <summary>
	/// Closes the group from renderMenuBegin; OnGUI has no early return, so each pass reaches this.
	/// </summary>
	protected void renderMenuEnd(Rect position, bool opened)
	{
		GUI.EndGroup();
	}
	/// <summary>
	/// Scroll offset kept between passes, because GUI.BeginScrollView returns the updated offset
	/// instead of storing it.
	/// </summary>
	private Vector2 renderScrollPosition = Vector2.zero;
	protected void renderScrollBegin(Rect position, Rect innerArea)
	{
		renderScrollPosition = GUI.BeginScrollView (position, renderScrollPosition, innerArea);
	}
	/// <summary>
	/// Pairs with renderScrollBegin; both sit in the same branch of OnGUI, so they stay balanced.
	/// </summary>
	protected void renderScrollEnd(Rect position, Rect innerArea)
	{
		GUI.EndScrollView();
	}
	
	/// <summary>
	/// Draws one row of the choice list. index is the row number; special is 0 for a config choice,
	/// 1 for the scan row and 2 for Cancel. This default ignores both.
	/// </summary>
	protected bool renderChosingOption(Rect position, string text, int index, int special)
	{
		return GUI.Button(position, text);
	}
	
	/// <summary>
	/// Column 0 holds the interface name. It is drawn as a label moved down and shortened by
	/// bodyLabelTopMargin (7 px by default) and always returns false. Columns 1 and up are buttons
	/// that return their click.
	/// </summary>
	protected bool renderMenuOption(Rect position, string text, int column, int index, int special)
	{
		if (column >= 1)
			return GUI.Button(position, text);
		else
		{
			GUI.Label(new Rect(position.x, position.y + bodyLabelTopMargin, position.width, position.height - bodyLabelTopMargin), text);
			return false;
		}
	}
	
	/// <summary>
	/// Draws the narrow "..." button beside a slot; it behaves like renderMenuOption.
	/// </summary>
	protected bool renderMenuMiniOption(Rect position, string text, int column, int index, int special)
	{
		if (column >= 1) 
			return GUI.Button(position, text);
		else 
 		{
			GUI.Label(new Rect(position.x, position.y + bodyLabelTopMargin, position.width, position.height - bodyLabelTopMargin), text);
			return false;
		}
	}

    // Position and size
    public Rect menuPosition = new Rect(10, 10, 360, 400);
    
    // Title of the GUI depends on current state:
        // scanning => Move/Press any Axis/Button/Key in order to be assigned to the action [Action]
        // choosing => Pick one of the available options in order to be assigned to the action [Action]
        // opened and not scanning => Settings Menu
        // closed and not scanning => Click here to open Settings Menu (or press ESC)
    public float wholeRowOuterLeftMarginPixels = 8;
    public float wholeRowOuterTopMarginPixels = 10;
    /// <summary>
    /// Title row height. The collapsed panel is this plus two top margins tall: 50 + 2 * 10 = 70
    /// px.
    /// </summary>
    public float headRowHeightPixels = 50;
    /// <summary>
    /// When true, the scanning, choosing and opened titles ignore clicks. An X button is then drawn
    /// right of the title whenever the menu is open or choosing and not scanning.
    /// </summary>
    public bool headShowXButton = true;
    /// <summary>
    /// Both X-button values are percents of menuPosition.width; at 360 px, 13% is 46.8 px and 1% is
    /// 3.6 px.
    /// </summary>
    public float headXButtonWidthPercentage = 13;
    public float headXButtonMarginLeftPercentage = 1;

    // All rows
    public float bodyRowHeightPixels = 35;
    /// <summary>
    /// Gap between the title row and the top of the scroll area.
    /// </summary>
    public float bodyRowOuterMarginTopPixels = 5;
    /// <summary>
    /// Gap between body rows. Row pitch is bodyRowHeightPixels plus this, 35 + 5 = 40 px by
    /// default.
    /// </summary>
    public float bodyRowInnerTopMarginPixels = 5;
    public float bodyLabelTopMargin = 7;

    public bool showFirstColumn = true;
    /// <summary>
    /// Column widths and margins are percents of mainWidth (328 px by default), not of the whole
    /// panel.
    /// </summary>
    public float firstColumnWidthPercentage = 29;
    public bool showSecondColumn = true;
    public float secondColumnWidthPercentage = 34;
    public float secondColumnLeftMarginPercentage = 1;
    public bool showThirdColumn = true;
    public float thirdColumnWidthPercentage = 34;
    public float thirdColumnLeftMarginPercentage = 1;
    
    public float fourthColumnWidthPercentage = 22;
    public float fourthColumnLeftMarginPercentage = 1;
    
    /// <summary>
    /// When true, the scroll area is widened by scrollColumnOutsideWidthPixels while the box is
    /// narrowed. With defaults the scroll area ends at x 358 and the box at 340, so the scrollbar
    /// sits outside the box.
    /// </summary>
    public bool scrollColumnOutside = true;
    public float scrollColumnOutsideWidthPixels = 6;
    
    public float scrollColumnWidthPixels = 16;
    public float scrollColumnOutsideHeadDeltaPixels = -4;
    
    /// <summary>
    /// Width of the "..." button. When it is shown, the slot button beside it loses this much
    /// width.
    /// </summary>
    public float choiceWidthPixels = 22;
    /// <summary>
    /// Added to mainWidth for choice-list rows; with defaults the rows are 328 - 4 = 324 px wide.
    /// </summary>
    public float choiceButtonsDeltaWidthPixels = -4;

    
    /// <summary>
    /// Runs for every GUI event and rebuilds the whole panel; only the state fields persist between
    /// passes. The order matters: the group opens before drawing, Escape and title clicks change
    /// state before the body is chosen, and the group closes last.
    /// </summary>
    void OnGUI()
    {
    	// Leaves the scanning screen as soon as GInputManager reports that scanning is disabled.
    	if (!GInputManager.scanEnabled)
			currentlyScanningInterface = null;
		
		Rect headRow;
		bool opened;
		// Open: the group covers all of menuPosition. Closed: only the title strip is drawn.
		if (menuOpened)
		{
			headRow = new Rect(menuPosition.x, menuPosition.y, menuPosition.width, menuPosition.height);
			renderMenuBegin(headRow, opened = true);
		}
		else
		{
			headRow = new Rect(menuPosition.x, menuPosition.y, menuPosition.width, headRowHeightPixels + 2 * wholeRowOuterTopMarginPixels);
			renderMenuBegin(headRow, opened = false);
		}
		// OnGUI can run several times in one frame while GetKeyDown stays true for that frame. The
		// 0.3 s realtime gap stops one press from toggling the menu twice.
		if (Input.GetKeyDown("escape") && Time.realtimeSinceStartup - lastTimeEscape > 0.3f)
        {
        	Debug.Log("escape");
        	// Escape first backs out of the choice list. During a scan it does nothing here.
        	// Otherwise it toggles the menu.
        	if (currentlyChoosingInterface != null)
        	{
                currentlyChoosingInterface = null;
                currentlyChoosingInterfaceIndex = 0;
            }
            else if (currentlyScanningInterface == null)
            {
                menuOpened = !menuOpened;
                menuClosedByKey = true;
            }
            lastTimeEscape = Time.realtimeSinceStartup;
		}
		bool head_clickedX, rendered_buttonX;
		Rect position_buttonX;
		// The X button appears only when the menu is open or a choice list is shown, and never
		// during a scan.
		rendered_buttonX = (menuOpened || currentlyChoosingInterface != null) && currentlyScanningInterface == null;
        // Title row & X button
        if (currentlyScanningInterface != null)
        {
        	// Title width with defaults, X shown: 360 - 16 - 16 - 4 = 324, minus 360 * 14 / 100 =
        	// 50.4, giving 273.6 px. The four branches compute the same Rect and differ only in
        	// text and click rule.
        	position_buttonX = new Rect(wholeRowOuterLeftMarginPixels, wholeRowOuterTopMarginPixels, menuPosition.width - (scrollColumnOutside ? scrollColumnWidthPixels : 0) - wholeRowOuterLeftMarginPixels * 2 + (scrollColumnOutside ? scrollColumnOutsideHeadDeltaPixels : 0) - (headShowXButton && rendered_buttonX ? menuPosition.width * (headXButtonWidthPercentage + headXButtonMarginLeftPercentage) / 100 : 0), currentlyScanningInterface != null ? headRowHeightPixels : headRowHeightPixels);
	        head_clickedX = renderTitle_menuScanning(position_buttonX, "Move/Press any Axis/Button/Key to\nbe assigned to interface " + currentlyScanningInterface + "", currentlyScanningInterface);
		}
		else if (currentlyChoosingInterface != null)
        {
        	position_buttonX = new Rect(wholeRowOuterLeftMarginPixels, wholeRowOuterTopMarginPixels, menuPosition.width - (scrollColumnOutside ? scrollColumnWidthPixels : 0) - wholeRowOuterLeftMarginPixels * 2 + (scrollColumnOutside ? scrollColumnOutsideHeadDeltaPixels : 0) - (headShowXButton && rendered_buttonX ? menuPosition.width * (headXButtonWidthPercentage + headXButtonMarginLeftPercentage) / 100 : 0), currentlyScanningInterface != null ? headRowHeightPixels : headRowHeightPixels);
	        head_clickedX = renderTitle_menuChoosing(position_buttonX, "Pick one of the available options\nto be assigned to interface " + currentlyChoosingInterface + "", currentlyChoosingInterface);
		}
		else if (menuOpened)
        {
        	position_buttonX = new Rect(wholeRowOuterLeftMarginPixels, wholeRowOuterTopMarginPixels, menuPosition.width - (scrollColumnOutside ? scrollColumnWidthPixels : 0) - wholeRowOuterLeftMarginPixels * 2 + (scrollColumnOutside ? scrollColumnOutsideHeadDeltaPixels : 0) - (headShowXButton && rendered_buttonX ? menuPosition.width * (headXButtonWidthPercentage + headXButtonMarginLeftPercentage) / 100 : 0), currentlyScanningInterface != null ? headRowHeightPixels : headRowHeightPixels);
	        head_clickedX = renderTitle_menuOpened(position_buttonX, "Settings Menu");
		}
		else
        {
        	position_buttonX = new Rect(wholeRowOuterLeftMarginPixels, wholeRowOuterTopMarginPixels, menuPosition.width - (scrollColumnOutside ? scrollColumnWidthPixels : 0) - wholeRowOuterLeftMarginPixels * 2 + (scrollColumnOutside ? scrollColumnOutsideHeadDeltaPixels : 0) - (headShowXButton && rendered_buttonX ? menuPosition.width * (headXButtonWidthPercentage + headXButtonMarginLeftPercentage) / 100 : 0), currentlyScanningInterface != null ? headRowHeightPixels : headRowHeightPixels);
	        head_clickedX = renderTitle_menuClosed(position_buttonX, "Click here to open Settings Menu\n(or press ESC)");
		}
        
        if (currentlyScanningInterface != null)
        {
            // The help area spans the rest of the panel below the title: 400 - 50 - 10 = 340 px
            // tall with defaults.
            renderTitle_menuScanningHelp(new Rect(position_buttonX.x, position_buttonX.y + position_buttonX.height + bodyRowOuterMarginTopPixels, position_buttonX.width, menuPosition.height - position_buttonX.height - wholeRowOuterTopMarginPixels), "Press ESC to return to the previous screen without changes.\n\nPlease, move or press gently and hold a bit of time the axis, button or key that you want to assign to the action to allow the detector disguise succesfully the input to be binded.", currentlyScanningInterface);
        }
        if (headShowXButton && rendered_buttonX)
        {
	        // The X button sits right of the title at title x + width + margin, for example 8 +
	        // 273.6 + 3.6 = 285.2.
	        head_clickedX = head_clickedX || renderTitle_buttonX(new Rect(position_buttonX.x + position_buttonX.width + menuPosition.width * headXButtonMarginLeftPercentage / 100, position_buttonX.y, menuPosition.width * headXButtonWidthPercentage / 100, position_buttonX.height), "X");
		}
        // A click backs out of choosing first, then out of the scan screen, clearing only this
        // menu's state; otherwise it toggles the menu.
        if (head_clickedX)
        {
            if (currentlyChoosingInterface != null)
            {
                currentlyChoosingInterface = null;
                currentlyChoosingInterfaceIndex = 0;
            }
            else if (currentlyScanningInterface != null)
            {
                currentlyScanningInterface = null;
                currentlyScanningInterfaceIndex = 0;
            }
            else if (currentlyScanningInterface == null)
            {
                menuOpened = !menuOpened;
            }
		}

        
        // The body is drawn only when the menu is open and no scan is running.
        if (currentlyScanningInterface == null && menuOpened)
        {
	        string aliases = null;
	        int numRows = 0;
	        if (currentlyChoosingInterface != null)
	        {
	        	string value;
	        	// get number of choices
				numRows = 1;
	        	string configString = GInputManager.configInterface(currentlyChoosingInterface);
	        	for (;;)
				{
					value = GInputHelper.configGetValueString(configString, "choice" + numRows, null);
					if (value == null)
						break;
					numRows++;
				}
	        	value = GInputHelper.configGetValueString(configString, "choice", null);
	        	if (value == null)
	        		numRows--;
                if (currentlyChoosingInterfaceAlt)
                  	numRows++;
	        	numRows++;
	        }
	        else
	        {
	        	// get all visible rows
                aliases = "showinmenu";
				numRows = 0;
		        for (string interfaceName = GInputManager.firstInterfaceName(aliases); interfaceName != null; interfaceName = GInputManager.nextInterfaceName(aliases))
		        {
		        	numRows++;
		        }
	        }
            
        	// With defaults, 360 - 16 - 16 = 328 px.
        	float mainWidth = menuPosition.width - wholeRowOuterLeftMarginPixels * 2 - scrollColumnWidthPixels;
            // With defaults the scroll area is at (8, 65) and measures 350 x 335.
            Rect outsideScroll = new Rect(wholeRowOuterLeftMarginPixels + bodyRowOuterMarginLeftPixels, wholeRowOuterTopMarginPixels + bodyRowOuterMarginTopPixels + headRowHeightPixels, mainWidth + scrollColumnWidthPixels + (scrollColumnOutside ? scrollColumnOutsideWidthPixels : 0), menuPosition.height - wholeRowOuterTopMarginPixels - bodyRowOuterMarginTopPixels - headRowHeightPixels - (scrollColumnOutside ? 0 : bodyRowOuterMarginTopPixels));
	        // Content height is 40 px per row with defaults, for example 160 for 4 rows. The
	        // trailing gap is removed unless the scrollbar is outside.
	        Rect inside = new Rect(0, 0, mainWidth, (bodyRowHeightPixels + bodyRowInnerTopMarginPixels) * numRows - bodyRowInnerTopMarginPixels + (scrollColumnOutside ? bodyRowInnerTopMarginPixels : 0));
	        renderScrollBegin(outsideScroll, inside );
	        
	        if (currentlyChoosingInterface != null)
	        {
	        	int exceptions;
	        	string value;
				// numRows now walks the keys: "choice" at 0, then choice1, choice2 and so on. If
				// "choice" is missing, exceptions becomes 1 and numRows skips to 1, so the drawn
				// row numRows - exceptions still starts at 0.
				numRows = 0;
				exceptions = 0;
	        	string configString = GInputManager.configInterface(currentlyChoosingInterface);
	        	value = null;
	        	for (;;)
				{
					if (numRows == 0)
					{
						value = GInputHelper.configGetValueString(configString, "choice", null);
                        if (value == null)
							exceptions++;
                        if (value == null)
							numRows++;
					}
					if (numRows > 0)
					{
						value = GInputHelper.configGetValueString(configString, "choice" + numRows, null);
						if (value == null)
							break;
					}
                    // A pick writes "source<slot>=value" merged with the interface's config and
                    // returns to the table. The break stops drawing the remaining choices in this
                    // pass.
                    if (renderChosingOption(new Rect(0, (bodyRowHeightPixels + bodyRowInnerTopMarginPixels) * (numRows - exceptions), mainWidth + choiceButtonsDeltaWidthPixels, bodyRowHeightPixels), value, numRows - exceptions, 0))
					{
						string setString = "source" + currentlyChoosingInterfaceIndex;
						string newString = setString + "=" + value;
						GInputManager.configInterface(currentlyChoosingInterface, GInputHelper.configMerge(newString, configString));
						currentlyChoosingInterface = null;
						currentlyChoosingInterfaceIndex = 0;
						break;
					}
					numRows++;
				}
                // The scan row appears only for lists opened from an "onlychoices" slot.
                if (currentlyChoosingInterfaceAlt)
				{
                    // extra option to enter keyboard configuration
                    if (renderChosingOption(new Rect(0, (bodyRowHeightPixels + bodyRowInnerTopMarginPixels) * (numRows - exceptions), mainWidth + choiceButtonsDeltaWidthPixels, bodyRowHeightPixels), "Click here and move/press an axis/button...", numRows - exceptions, 1))
					{
						// The list closes even when the scan cannot start; scanning state is set
						// only on success.
						if (GInputManager.startInputScan(currentlyChoosingInterface, "source" + currentlyChoosingInterfaceIndex))
						{
							currentlyScanningInterface = currentlyChoosingInterface;
							currentlyScanningInterfaceIndex = currentlyChoosingInterfaceIndex;
						}
						currentlyChoosingInterface = null;
						currentlyChoosingInterfaceIndex = 0;	
					}
					numRows++;
				}
				// Cancel option
                if (renderChosingOption(new Rect(0, (bodyRowHeightPixels + bodyRowInnerTopMarginPixels) * (numRows - exceptions), mainWidth + choiceButtonsDeltaWidthPixels, bodyRowHeightPixels), "Cancel", numRows - exceptions, 2))
				{
					// Cancel returns to the table without changing the config.
					currentlyChoosingInterface = null;
					currentlyChoosingInterfaceIndex = 0;	
				}
	        }
	        else
	        {
				string interfaceName;
				string configString;
				string source1, source2, source3;
				bool hasChoice, alwaysChoice;
				numRows = 0;
				float actualLeftMargin;
	        	for (interfaceName = GInputManager.firstInterfaceName(aliases); interfaceName != null; interfaceName = GInputManager.nextInterfaceName(aliases))
		        {
			        // The x offset restarts at 0 for each row. Each column adds its own left
			        // margin plus the previous column's width, whether or not that column is
			        // shown.
			        actualLeftMargin = 0;
                    configString = GInputManager.configInterface(interfaceName);
			        // Empty slots read "(unassigned)".
			        source1 = GInputHelper.configGetValueString(configString, "source1", "(unassigned)");
			        source2 = GInputHelper.configGetValueString(configString, "source2", "(unassigned)");
			        source3 = GInputHelper.configGetValueString(configString, "source3", "(unassigned)");
			        // hasChoice is true when "choice" or "choice1" exists. "onlychoices" turns
			        // slot clicks into opening the list and hides the "..." buttons.
			        hasChoice = GInputHelper.configGetValueString(configString, "choice", null) != null || GInputHelper.configGetValueString(configString, "choice1", null) != null;
			        alwaysChoice = GInputHelper.configGetValueBool(configString, "onlychoices", false);
			        if (showFirstColumn)
			        {
                        // Name column with defaults: x = 0, width 29% of 328 = 95.12 px.
                        renderMenuOption(new Rect(actualLeftMargin += mainWidth * firstColumnLeftMarginPercentage / 100, (bodyRowHeightPixels + bodyRowInnerTopMarginPixels) * numRows, mainWidth * firstColumnWidthPercentage / 100, bodyRowHeightPixels), interfaceName, 0, numRows, 0);
                    }
			        if (showSecondColumn)
			        {
                    	// Marks this cell when its interface and slot are the ones being scanned.
                    	bool scanning = currentlyScanningInterface != null && currentlyScanningInterface.Equals(interfaceName) && currentlyScanningInterfaceIndex == 1;
                        // Second column x = 0 + 3.28 + 95.12 = 98.4. Its width is 111.52 px, or
                        // 89.52 px when the "..." button takes 22 px.
                        if (renderMenuOption(new Rect(actualLeftMargin += mainWidth * secondColumnLeftMarginPercentage / 100 + mainWidth * firstColumnWidthPercentage / 100, (bodyRowHeightPixels + bodyRowInnerTopMarginPixels) * numRows, mainWidth * secondColumnWidthPercentage / 100 - (hasChoice && !alwaysChoice ? choiceWidthPixels : 0), bodyRowHeightPixels), scanning ? "Move/Press a Axis/Button/Key" : alwaysChoice ? source1 + "..." : source1, 1, numRows, 0))
                        {
                        	// Normal slots start a scan; "onlychoices" slots open the choice list
                        	// with the scan row included.
                        	if (!alwaysChoice)
                        	{
                            	if (GInputManager.startInputScan(interfaceName, "source1"))
                            	{
                                	currentlyScanningInterface = interfaceName;
                                	currentlyScanningInterfaceIndex = 1;
                           		}
                        	}
                        	else
                        	{
                        		currentlyChoosingInterface = interfaceName;
                        		currentlyChoosingInterfaceIndex = 1;
                        		currentlyChoosingInterfaceAlt = true;
                        	}
                        }
                        // The "..." button fills the 22 px cut from the slot: x = 98.4 + 111.52 -
                        // 22 = 187.92. It opens the list without the scan row.
                        if (hasChoice && !alwaysChoice && renderMenuMiniOption(new Rect(actualLeftMargin + mainWidth * secondColumnWidthPercentage / 100 - choiceWidthPixels, (bodyRowHeightPixels + bodyRowInnerTopMarginPixels) * numRows, choiceWidthPixels, bodyRowHeightPixels), "...", 1, numRows, 0))
                        {
                        	currentlyChoosingInterface = interfaceName;
                        	currentlyChoosingInterfaceIndex = 1;
                        	currentlyChoosingInterfaceAlt = false;
                        }
                    }
			        if (showThirdColumn)
			        {
                    	bool scanning = currentlyScanningInterface != null && currentlyScanningInterface.Equals(interfaceName) && currentlyScanningInterfaceIndex == 2;
			        	// Third column x = 98.4 + 3.28 + 111.52 = 213.2 with defaults.
			        	if (renderMenuOption(new Rect(actualLeftMargin += mainWidth * thirdColumnLeftMarginPercentage / 100 + mainWidth * secondColumnWidthPercentage / 100, (bodyRowHeightPixels + bodyRowInnerTopMarginPixels) * numRows, mainWidth * thirdColumnWidthPercentage / 100 - (hasChoice && !alwaysChoice ? choiceWidthPixels : 0), bodyRowHeightPixels), scanning ? "Move/Press a Axis/Button/Key" : alwaysChoice ? source2 + "..." : source2, 2, numRows, 0))
                        {
                        	if (!alwaysChoice)
                        	{
		                    	if (GInputManager.startInputScan(interfaceName, "source2"))
	                            {
	                                currentlyScanningInterface = interfaceName;
	                                currentlyScanningInterfaceIndex = 2;
	                            }
                        	}
                        	else
                        	{
                        		currentlyChoosingInterface = interfaceName;
                        		currentlyChoosingInterfaceIndex = 2;
                        		currentlyChoosingInterfaceAlt = true;
                        	}
                        }
                        // "..." for slot 2; it is drawn through renderMenuOption.
                        if (hasChoice && !alwaysChoice && renderMenuOption(new Rect(actualLeftMargin + mainWidth * thirdColumnWidthPercentage / 100 - choiceWidthPixels, (bodyRowHeightPixels + bodyRowInnerTopMarginPixels) * numRows, choiceWidthPixels, bodyRowHeightPixels), "...", 2, numRows, 0))
                        {
                        	currentlyChoosingInterface = interfaceName;
                        	currentlyChoosingInterfaceIndex = 2;
                        	currentlyChoosingInterfaceAlt = false;
                        }
				    }
		        	if (showFourthColumn)
				    {
						bool scanning = currentlyScanningInterface != null && currentlyScanningInterface.Equals(interfaceName) && currentlyScanningInterfaceIndex == 3;
				        // The fourth cell shows "source3" and binds slot 3.
				        if (renderMenuOption(new Rect(actualLeftMargin += mainWidth * fourthColumnLeftMarginPercentage / 100 + mainWidth * thirdColumnWidthPercentage / 100, (bodyRowHeightPixels + bodyRowInnerTopMarginPixels) * numRows, mainWidth * fourthColumnWidthPercentage / 100 - (hasChoice && !alwaysChoice ? choiceWidthPixels : 0), bodyRowHeightPixels), scanning ? "Move/Press a Axis/Button/Key" : alwaysChoice ? source3 + "..." : source3, 3, numRows, 0))
				        {
				        	if (!alwaysChoice)
				        	{
				            	if (GInputManager.startInputScan(interfaceName, "source3"))
				                {
				                    currentlyScanningInterface = interfaceName;
				                    currentlyScanningInterfaceIndex = 3;
				                }
                           }
                        	else
                        	{
                        		currentlyChoosingInterface = interfaceName;
                        		currentlyChoosingInterfaceIndex = 3;
                        		currentlyChoosingInterfaceAlt = true;
			                }
			            }
                        if (hasChoice && !alwaysChoice && renderMenuOption(new Rect(actualLeftMargin + mainWidth * fourthColumnWidthPercentage / 100 - choiceWidthPixels, (bodyRowHeightPixels + bodyRowInnerTopMarginPixels) * numRows, choiceWidthPixels, bodyRowHeightPixels), "...", 3, numRows, 0))
                        {
                        	currentlyChoosingInterface = interfaceName;
                        	currentlyChoosingInterfaceIndex = 3;
                        	currentlyChoosingInterfaceAlt = false;
						}
					}
			        // The row index sets each cell's y as 40 px times the row with defaults.
			        numRows++;
		        }
		    }

	        renderScrollEnd(outsideScroll, inside);
		}
		renderMenuEnd(headRow, opened);
    }
}
