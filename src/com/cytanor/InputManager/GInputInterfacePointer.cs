using UnityEngine;

namespace com.cytanor.InputManager{
  //
  // com.cytanor.InputManager.GInputInterfacePointer
  //
  //
  // PUBLIC FUNCTIONS:
  //
  // bool getIsActive()
  //   - returns whether the input is active
  // bool isInside()
  //   - returns whether the last pointer position was inside the input area
  //
  // FIELD CONFIGURATION:
  //
  // mode: int
  //     0 - the position relative to the reference position
  //     1 - the position relative to the previous position, the reference is updated on every move
  //     2 - the raw position
  // trigger: int
  //     0 - input is active when the key is pressed
  //     1 - input is always used
  //     2 - toggle use
  // enabled : bool
  // key : string
  // keyenable : string
  //     - key to use for enabling the active state
  // keydelay : float
  //     - delay after toggling the active state
  // keydisable : string
  //     - key to use for disabling the active state
  // zero : bool
  // timethreshold : float
  // priority : int
  // testinside : bool
  //     - whether to test if the cursor is inside the input area
  // mult : float
  // multiplier: float
  //     - config value post multiplication
  // area : bool
  //     - cursor needs to be inside the given 2D range for the input to use it
  // areax : bool
  //     - same for horizontal axis
  // areay : bool
  //     - same for vertical axis
  // areaxy : bool
  //     - same for h&v axis
  // inputmin : float
  // inputmax : float
  // mininput : float
  // maxinput : float
  //     - the clamp for the x/y axis value IN DIRECTION OF THE AXIS, positions outside of this clamp will be assigned the value of the corresponding clamp limit
  // xmin : float
  // xmax : float
  // minx : float
  // maxx : float
  //     - the min/max value for x, if used
  // ymin : float
  // ymax : float
  // miny : float
  // maxy : float
  //     - the min/max value for y, if used
  // clamp : bool
  // clampinput : bool
  // clampoutput : bool
  //     - whether to perform input/output clamping
  // outputmin : float
  // outputmax : float
  // minoutput : float
  // maxoutput : float
  //     - the output clamp for any axis value, positions outside of this clamp will be assigned the value of the corresponding clamp limit
  //
  public class GInputInterfacePointer : GInputInterfaceBase, GInputInterface{
    // some helper definitions
    protected const int LOWEST_PRIORITY = -999999999;
    protected const int HIGHEST_PRIORITY = 999999999;

    // these members control the functionality of this interface
    protected bool isActive = false;
    protected bool wasActive = false;
    protected int mode = 0;
    protected int conditionMode = 0;
    // these are used to control whether the input should be active at all
    protected string configString = string.Empty;
    protected string conditionEnable = "mouse 0";
    protected string conditionDisable = "mouse 0";
    protected float conditionDelay = 0.3f;
    protected bool conditionWasToggled = false;
    protected bool zeroWhenReleased = true;
    protected float timeThreshold = 0.02f;
    protected bool startedInsideArea = true;
    protected float lastTime = 0f;

    // the pointer position
    protected float lastReferencePos;
    protected float lastPos;
    protected float lastPosMultiplier = 1f;

    // the input area
    protected bool inputAreaMinMax = true;
    protected float inputAreaMin;
    protected float inputAreaMax = 1f;
    protected bool inputAreaMinMaxOther = true;
    protected float inputAreaMinOther;
    protected float inputAreaMaxOther = 1f;

    // the clamps
    protected bool inputMinMax = true;
    protected float inputMin = -1f;
    protected float inputMax = 1f;
    protected bool outputMinMax = true;
    protected float outputMin = -1f;
    protected float outputMax = 1f;

    // priority
    protected int priority = 0;

    // misc
    protected bool bIsInside = true;
    protected bool testIsInside = false;



    /// <summary>
    /// reads in the configuration for this input
    /// </summary>
    protected void InputConfig_Pointer_Shared(string inputName, string newConfigString){
      if(newConfigString != null){
        configString = newConfigString;

        mode = GInputHelper.configGetValueInt(newConfigString, "mode", mode);
        conditionMode = GInputHelper.configGetValueInt(newConfigString, "trigger", conditionMode);
        isActive = GInputHelper.configGetValueBool(newConfigString, "enabled", isActive);
        conditionEnable = GInputHelper.configGetValueString(newConfigString, "key", conditionEnable);
        conditionEnable = GInputHelper.configGetValueString(newConfigString, "keyenable", conditionEnable);
        conditionDisable = GInputHelper.configGetValueString(newConfigString, "keydisable", conditionDisable);
        conditionDelay = GInputHelper.configGetValueFloat(newConfigString, "keydelay", conditionDelay);
        zeroWhenReleased = GInputHelper.configGetValueBool(newConfigString, "zero", zeroWhenReleased);
        timeThreshold = GInputHelper.configGetValueFloat(newConfigString, "timethreshold", timeThreshold);
        lastPosMultiplier = GInputHelper.configGetValueFloat(newConfigString, "mult", lastPosMultiplier);
        lastPosMultiplier = GInputHelper.configGetValueFloat(newConfigString, "multiplier", lastPosMultiplier);

        priority = GInputHelper.configGetValueInt(newConfigString, "priority", priority);
        testIsInside = GInputHelper.configGetValueBool(newConfigString, "testinside", testIsInside);
        
        inputMinMax = GInputHelper.configGetValueBool(newConfigString, "clampinput", inputMinMax);
        outputMinMax = GInputHelper.configGetValueBool(newConfigString, "clampoutput", outputMinMax);
        outputMinMax = GInputHelper.configGetValueBool(newConfigString, "clamp", outputMinMax);
        inputMin = GInputHelper.configGetValueFloat(newConfigString, "inputmin", inputMin);
        inputMax = GInputHelper.configGetValueFloat(newConfigString, "inputmax", inputMax);
        inputMin = GInputHelper.configGetValueFloat(newConfigString, "mininput", inputMin);
        inputMax = GInputHelper.configGetValueFloat(newConfigString, "maxinput", inputMax);
        inputMinMax |= GInputHelper.configHasValue(newConfigString, "inputmin")
                    || GInputHelper.configHasValue(newConfigString, "inputmax")
                    || GInputHelper.configHasValue(newConfigString, "mininput")
                    || GInputHelper.configHasValue(newConfigString, "maxinput");
        outputMin = GInputHelper.configGetValueFloat(newConfigString, "outputmin", outputMin);
        outputMax = GInputHelper.configGetValueFloat(newConfigString, "outputmax", outputMax);
        outputMin = GInputHelper.configGetValueFloat(newConfigString, "minoutput", outputMin);
        outputMax = GInputHelper.configGetValueFloat(newConfigString, "maxoutput", outputMax);
              outputMinMax |= GInputHelper.configHasValue(newConfigString, "outputmin")
                    || GInputHelper.configHasValue(newConfigString, "outputmax")
                    || GInputHelper.configHasValue(newConfigString, "minoutput")
                    || GInputHelper.configHasValue(newConfigString, "maxoutput");
      }
    }

    /// <summary>
    /// reads in the configuration for the X axis
    /// </summary>
    protected void InputConfig_PointerX_Shared(string inputName, string newConfigString){
      if(newConfigString != null){
        inputAreaMinMax = GInputHelper.configGetValueBool(newConfigString, "area", inputAreaMinMax);
              inputAreaMinMaxOther = GInputHelper.configGetValueBool(newConfigString, "area", inputAreaMinMaxOther);
        inputAreaMinMax = GInputHelper.configGetValueBool(newConfigString, "areax", inputAreaMinMax);
              inputAreaMinMaxOther = GInputHelper.configGetValueBool(newConfigString, "areay", inputAreaMinMaxOther);
        inputAreaMinMax = GInputHelper.configGetValueBool(newConfigString, "areaxy", inputAreaMinMax);
              inputAreaMinMaxOther = GInputHelper.configGetValueBool(newConfigString, "areaxy", inputAreaMinMaxOther);
        inputAreaMinMax |= GInputHelper.configHasValue(newConfigString, "min") || GInputHelper.configHasValue(newConfigString, "max");
        inputAreaMinMax |= GInputHelper.configHasValue(newConfigString, "xmin") || GInputHelper.configHasValue(newConfigString, "xmax") || GInputHelper.configHasValue(newConfigString, "minx") || GInputHelper.configHasValue(newConfigString, "maxx");
        inputAreaMinMax |= GInputHelper.configHasValue(newConfigString, "ymin") || GInputHelper.configHasValue(newConfigString, "ymax") || GInputHelper.configHasValue(newConfigString, "miny") || GInputHelper.configHasValue(newConfigString, "maxy");
              inputAreaMinMaxOther |= GInputHelper.configHasValue(newConfigString, "xmin") || GInputHelper.configHasValue(newConfigString, "xmax") || GInputHelper.configHasValue(newConfigString, "minx") || GInputHelper.configHasValue(newConfigString, "maxx");
              inputAreaMinMaxOther |= GInputHelper.configHasValue(newConfigString, "ymin") || GInputHelper.configHasValue(newConfigString, "ymax") || GInputHelper.configHasValue(newConfigString, "miny") || GInputHelper.configHasValue(newConfigString, "maxy");
        inputAreaMin = GInputHelper.configGetValueFloat(newConfigString, "min", inputAreaMin);
        inputAreaMax = GInputHelper.configGetValueFloat(newConfigString, "max", inputAreaMax);
        inputAreaMin = GInputHelper.configGetValueFloat(newConfigString, "xmin", inputAreaMin);
        inputAreaMax = GInputHelper.configGetValueFloat(newConfigString, "xmax", inputAreaMax);
        inputAreaMin = GInputHelper.configGetValueFloat(newConfigString, "minx", inputAreaMin);
        inputAreaMax = GInputHelper.configGetValueFloat(newConfigString, "maxx", inputAreaMax);
              inputAreaMinOther = GInputHelper.configGetValueFloat(newConfigString, "ymin", inputAreaMinOther);
              inputAreaMaxOther = GInputHelper.configGetValueFloat(newConfigString, "ymax", inputAreaMaxOther);
              inputAreaMinOther = GInputHelper.configGetValueFloat(newConfigString, "miny", inputAreaMinOther);
              inputAreaMaxOther = GInputHelper.configGetValueFloat(newConfigString, "maxy", inputAreaMaxOther);
      }
    }

    /// <summary>
    /// reads in the configuration for the Y axis
    /// </summary>
    protected void InputConfig_PointerY_Shared(string inputName, string newConfigString){
      if(newConfigString != null){
        inputAreaMinMax = GInputHelper.configGetValueBool(newConfigString, "area", inputAreaMinMax);
              inputAreaMinMaxOther = GInputHelper.configGetValueBool(newConfigString, "area", inputAreaMinMaxOther);
        inputAreaMinMax = GInputHelper.configGetValueBool(newConfigString, "areay", inputAreaMinMax);
              inputAreaMinMaxOther = GInputHelper.configGetValueBool(newConfigString, "areax", inputAreaMinMaxOther);
        inputAreaMinMax = GInputHelper.configGetValueBool(newConfigString, "areaxy", inputAreaMinMax);
              inputAreaMinMaxOther = GInputHelper.configGetValueBool(newConfigString, "areaxy", inputAreaMinMaxOther);
        inputAreaMinMax |= GInputHelper.configHasValue(newConfigString, "min") || GInputHelper.configHasValue(newConfigString, "max");
        inputAreaMinMax |= GInputHelper.configHasValue(newConfigString, "ymin") || GInputHelper.configHasValue(newConfigString, "ymax") || GInputHelper.configHasValue(newConfigString, "miny") || GInputHelper.configHasValue(newConfigString, "maxy");
        inputAreaMinMax |= GInputHelper.configHasValue(newConfigString, "xmin") || GInputHelper.configHasValue(newConfigString, "xmax") || GInputHelper.configHasValue(newConfigString, "minx") || GInputHelper.configHasValue(newConfigString, "maxx");
              inputAreaMinMaxOther |= GInputHelper.configHasValue(newConfigString, "ymin") || GInputHelper.configHasValue(newConfigString, "ymax") || GInputHelper.configHasValue(newConfigString, "miny") || GInputHelper.configHasValue(newConfigString, "maxy");
              inputAreaMinMaxOther |= GInputHelper.configHasValue(newConfigString, "xmin") || GInputHelper.configHasValue(newConfigString, "xmax") || GInputHelper.configHasValue(newConfigString, "minx") || GInputHelper.configHasValue(newConfigString, "maxx");
        inputAreaMin = GInputHelper.configGetValueFloat(newConfigString, "min", inputAreaMin);
        inputAreaMax = GInputHelper.configGetValueFloat(newConfigString, "max", inputAreaMax);
        inputAreaMin = GInputHelper.configGetValueFloat(newConfigString, "ymin", inputAreaMin);
        inputAreaMax = GInputHelper.configGetValueFloat(newConfigString, "ymax", inputAreaMax);
        inputAreaMin = GInputHelper.configGetValueFloat(newConfigString, "miny", inputAreaMin);
        inputAreaMax = GInputHelper.configGetValueFloat(newConfigString, "maxy", inputAreaMax);
              inputAreaMinOther = GInputHelper.configGetValueFloat(newConfigString, "xmin", inputAreaMinOther);
              inputAreaMaxOther = GInputHelper.configGetValueFloat(newConfigString, "xmax", inputAreaMaxOther);
              inputAreaMinOther = GInputHelper.configGetValueFloat(newConfigString, "minx", inputAreaMinOther);
              inputAreaMaxOther = GInputHelper.configGetValueFloat(newConfigString, "maxx", inputAreaMaxOther);
      }
    }



    /// <summary>
    /// this function determines the active state of the input
    /// </summary>
    protected void shared_setActiveState(){
      switch(conditionMode){
        case 0:
        default:
          isActive = Input.GetKey(conditionEnable);
          break;

        case 1:
          isActive = true;
          break;

        case 2:
          if(conditionWasToggled)
            conditionWasToggled = Input.GetKey(conditionEnable) || Input.GetKey(conditionDisable);
          else if(isActive == false){
            if(Input.GetKey(conditionEnable)){
              isActive = true;
              conditionWasToggled = true;
              lastTime = Time.time + conditionDelay;
            }
          }
          else{
            if(Input.GetKey(conditionDisable)){
              isActive = false;
              conditionWasToggled = true;
              lastTime = Time.time + conditionDelay;
            }
          }
          break;
      }
    }

    /// <summary>
    /// this function determines whether the given move was done within the clamps for the interface to react
    /// </summary>
    protected void shared_setMove(float pos, bool horizontal){
      if(testIsInside){
        bIsInside = true;

        if(horizontal){
          if(inputAreaMinMax){
            // test for min/max horizontal value
            bIsInside &= Input.mousePosition.x / Screen.width >= inputAreaMin && Input.mousePosition.x / Screen.width <= inputAreaMax;
          }
          if(inputAreaMinMaxOther){
            // test for min/max vertical value
            bIsInside &= Input.mousePosition.y / Screen.height >= inputAreaMinOther && Input.mousePosition.y / Screen.height <= inputAreaMaxOther;
          }
        }
        else{
          if(inputAreaMinMax){
            // test for min/max vertical value
            bIsInside &= Input.mousePosition.y / Screen.height >= inputAreaMin && Input.mousePosition.y / Screen.height <= inputAreaMax;
          }
          if(inputAreaMinMaxOther){
            // test for min/max horizontal value
            bIsInside &= Input.mousePosition.x / Screen.width >= inputAreaMinOther && Input.mousePosition.x / Screen.width <= inputAreaMaxOther;
          }
        }
      }

      if(mode == 2)
        lastPos = pos;
      else
        lastPos = pos - lastReferencePos;
      if(mode == 1)
        lastReferencePos = pos;
    }

    /// <summary>
    /// this function applies the post- (and pre-)clamping
    /// </summary>
    protected void shared_applyClamp(){
      if(inputMinMax && lastPos < inputMin)
        lastPos = inputMin;
      else if(inputMinMax && lastPos > inputMax)
        lastPos = inputMax;

      if(outputMinMax && (lastPos * lastPosMultiplier) < outputMin)
        lastPos = outputMin / lastPosMultiplier;
      else if(outputMinMax && (lastPos * lastPosMultiplier) > outputMax)
        lastPos = outputMax / lastPosMultiplier;
    }



    /// <summary>
    /// reads the active state for this input
    /// </summary>
    public bool getIsActive(){
      return isActive && startedInsideArea;
    }


    /// <summary>
    /// determines whether the current pointer position is inside the input area
    /// </summary>
    public bool isInside(){
      return bIsInside;
    }

    
  }
}
