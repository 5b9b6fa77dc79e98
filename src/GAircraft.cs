/*
 * Turns key, axis and HUD state into the aircraft's normalized control values each time
 * ProcessInput runs. Every channel takes the same path. A source switch picks where the raw value
 * comes from, an optional power curve shapes it around the centre, and the three flight surfaces
 * also get trim and sensitivity. An exponential smoothing filter then blends the result into a
 * stored field that lasts between calls, and most outputs are clamped to 0..1. Key-driven channels
 * keep an intermediate *_internal value that the *_output stage reads, so each channel's internal
 * switch must run before its output switch. The user source only clamps fields written elsewhere,
 * and a crash zeroes the throttle chain and skips the rest.
 */
using UnityEngine;
using com.cytanor.InputManager;

public partial class GAircraft : MonoBehaviour {
    /// <summary>
    /// Reads input once per call and updates the smoothing state in place, so how fast values move
    /// depends on how often it runs. The nitro countdown subtracts Time.fixedDeltaTime on each
    /// call, so it measures seconds only when this method runs once per physics step. Sections run
    /// in a fixed order. Trim and sensitivity come first, so the surface outputs below use the new
    /// values in the same call. The afterburner, nitro and reverse factors come next, because the
    /// throttle output stage reads them. Surfaces, gear, flaps, brakes and trails follow.
    /// </summary>
    private void ProcessInput() {
        //crash =============================
        if (isCrashed) {
            // While crashed, the throttle chain is forced to zero on every call and the method
            // returns at once. Surface, gear, flap, brake, trail and nitro values keep whatever
            // they last held, and trim and sensitivity keys are not read.
            kThrottle_rev = 0;
            kThrottle_aft = 0;
            inputThrottle_internal = 0;
            inputThrottle_output = 0;

            return;
        }
        //===================================

        //------------------------------------------------------------------------------------------
        // manual elevator trim input
        if (GInput.GetKey(inputTrimKey) && GInput.GetKeyDown(inputElevatorKeyForIncrement) && (inputElevatorTrim + inputTrimStep <= inputTrimMax)) {
            // Trim needs the trim modifier held plus a GetKeyDown of the elevator key, so each
            // press moves trim by one step rather than one step per call. A step that would pass
            // inputTrimMax is refused, not clamped: with step 0.05 and max 0.25, trim starting at
            // 0 can rise five times. The same elevator keys also drive the surface in key modes
            // below, so a trim press also deflects the elevator while the key is held.
            inputElevatorTrim += inputTrimStep;
        }
        // Mirror of the increment. It is refused when trim minus one step would fall below
        // inputTrimMin, so these keys never take trim out of its range.
        if (GInput.GetKey(inputTrimKey) && GInput.GetKeyDown(inputElevatorKeyForDecrement) && (inputElevatorTrim - inputTrimStep >= inputTrimMin)) {
            inputElevatorTrim -= inputTrimStep;
        }

        // manual ailerons trim input
        if (GInput.GetKey(inputTrimKey) && GInput.GetKeyDown(inputAileronsKeyForIncrement) && (inputAileronsTrim + inputTrimStep <= inputTrimMax)) {
            // Aileron trim uses the aileron keys with the same modifier. All three trims share
            // inputTrimStep, inputTrimMin and inputTrimMax.
            inputAileronsTrim += inputTrimStep;
        }
        if (GInput.GetKey(inputTrimKey) && GInput.GetKeyDown(inputAileronsKeyForDecrement) && (inputAileronsTrim - inputTrimStep >= inputTrimMin)) {
            inputAileronsTrim -= inputTrimStep;
        }

        // manual rudder trim input
        if (GInput.GetKey(inputTrimKey) && GInput.GetKeyDown(inputRudderKeyForIncrement) && (inputRudderTrim + inputTrimStep <= inputTrimMax)) {
            // Rudder trim follows the same rule. Its value is later added to the rudder position
            // before sensitivity scaling, so it moves the neutral point of the rudder output.
            inputRudderTrim += inputTrimStep;
        }
        if (GInput.GetKey(inputTrimKey) && GInput.GetKeyDown(inputRudderKeyForDecrement) && (inputRudderTrim - inputTrimStep >= inputTrimMin)) {
            inputRudderTrim -= inputTrimStep;
        }

        //------------------------------------------------------------------------------------------
        // manual sensivity input
        if (GInput.GetKeyDown(inputSensivityKeyForDecrement) && (inputSensivity - inputSensivityStep >= inputSensivityMin)) {
            // Sensitivity changes by one step per key press and needs no modifier. With the
            // defaults (step 0.25, range 0.25..2.0, start 1.0) it can be lowered three times and
            // raised four times. The new value is used in this same call, because the surface
            // outputs are computed further down.
            inputSensivity -= inputSensivityStep;
        }
        if (GInput.GetKeyDown(inputSensivityKeyForIncrement) && (inputSensivity + inputSensivityStep <= inputSensivityMax)) {
            inputSensivity += inputSensivityStep;
        }

        //------------------------------------------------------------------------------------------
        // THROTTLE AFT
        switch (inputThrottleAfterburnerSource) {
            case TAxisSource.user: {
                    // In user mode kThrottle_aft is written from outside this method and is only
                    // kept within 0..1 here.
                    kThrottle_aft = Mathf.Clamp01(kThrottle_aft);
                    break;
                }
            default: {
                    // Reached for none, the default setting, and for any value not listed. The
                    // afterburner factor is then zero, so the afterburner branch of the throttle
                    // output is never taken.
                    kThrottle_aft = 0.0f;
                    break;
                }
            case TAxisSource.keys:
            case TAxisSource.keys_exp: {
                    // keys_exp behaves exactly like keys here because an on/off value has no curve
                    // to shape: held gives 1 and released gives 0.
                    kThrottle_aft = (GInput.GetKey(inputThrottleKeyForAfterburner)) ? (1.0f) : (0.0f);
                    break;
                }
            case TAxisSource.unity_axis: {
                    // A Unity-style axis in -1..1 is remapped to 0..1 by v*0.5+0.5. For example,
                    // an axis at -0.6 gives 0.2 and an axis at 0 gives 0.5, so a centred axis
                    // already gives a non-zero factor and engages the afterburner branch below.
                    // The inv_ variant negates the axis first.
                    kThrottle_aft = (GInput.GetAxis(inputThrottleAfterburnerSourceUnityAxis) * 0.5f + 0.5f);
                    break;
                }
            case TAxisSource.inv_unity_axis: {
                    kThrottle_aft = (-GInput.GetAxis(inputThrottleAfterburnerSourceUnityAxis) * 0.5f + 0.5f);
                    break;
                }
            case TAxisSource.unity_axis_exp: {
                    // The remapped axis goes through ProcessInputAxisPow with the throttle
                    // exponent. With k = 2, an axis of 0.5 (remapped to 0.75) becomes 0.625.
                    kThrottle_aft = ProcessInputAxisPow((GInput.GetAxis(inputThrottleAfterburnerSourceUnityAxis) * 0.5f + 0.5f), inputThrottleSourceExpK);
                    break;
                }
            case TAxisSource.inv_unity_axis_exp: {
                    kThrottle_aft = ProcessInputAxisPow((-GInput.GetAxis(inputThrottleAfterburnerSourceUnityAxis) * 0.5f + 0.5f), inputThrottleSourceExpK);
                    break;
                }
            case TAxisSource.mix: {
                    // The +0.5 and -0.5 cancel, so this is the key value (0 or 1) plus half the
                    // axis. Key released with the axis at 1 gives 0.5, and key held with the axis
                    // at -1 also gives 0.5. The clamp below cuts key held with the axis at 1 from
                    // 1.5 to 1.
                    kThrottle_aft = ((GInput.GetKey(inputThrottleKeyForAfterburner)) ? (1.0f) : (0.0f)) +
                                    GInput.GetAxis(inputThrottleAfterburnerSourceUnityAxis)*0.5f + 0.5f - 0.5f;
                    break;
                }
            case TAxisSource.inv_mix: {
                    // The same sum with the axis term subtracted: the key value minus half the
                    // axis. For example, key released with the axis at -1 gives 0.5.
                    kThrottle_aft = ((GInput.GetKey(inputThrottleKeyForAfterburner)) ? (1.0f) : (0.0f)) -
                                    GInput.GetAxis(inputThrottleAfterburnerSourceUnityAxis) * 0.5f + 0.5f - 0.5f;
                    break;
                }
            case TAxisSource.mix_exp: {
                    // The key value plus the curved, remapped axis, minus 0.5, so a centred axis
                    // adds nothing. Key held with the axis at 0 gives 1 + 0.5 - 0.5 = 1.
                    kThrottle_aft = ((GInput.GetKey(inputThrottleKeyForAfterburner)) ? (1.0f) : (0.0f)) +
                                    ProcessInputAxisPow((GInput.GetAxis(inputThrottleAfterburnerSourceUnityAxis) * 0.5f + 0.5f), inputThrottleSourceExpK) - 0.5f;
                    break;
                }
            case TAxisSource.inv_mix_exp: {
                    // As mix_exp, with the axis negated before it is remapped and curved.
                    kThrottle_aft = ((GInput.GetKey(inputThrottleKeyForAfterburner)) ? (1.0f) : (0.0f)) +
                                    ProcessInputAxisPow((-GInput.GetAxis(inputThrottleAfterburnerSourceUnityAxis) * 0.5f + 0.5f), inputThrottleSourceExpK) - 0.5f;
                    break;
                }
        }
        // Every source ends clamped to 0..1 here, so the mix sums cannot push the afterburner
        // factor past full. The afterburner multiplier is applied later, in the throttle output
        // stage.
        kThrottle_aft = ProcessInputAxisClamp(kThrottle_aft, 0.0f, 1.0f);

        // NITRO THROTTLE
        switch (inputThrottleNitroSource) {
            case TAxisSource.user: {
                    // The nitro factor is built by the same source rules as the afterburner, from
                    // its own key and axis. In this method it is only compared against 0.25 to
                    // start a nitro shot below. It is never multiplied into the throttle here.
                    kThrottle_ntr = Mathf.Clamp01(kThrottle_ntr);
                    break;
                }
            default: {
                    // With none, the default, the factor stays 0, so the nitro logic below never
                    // starts a shot.
                    kThrottle_ntr = 0.0f;
                    break;
                }
            case TAxisSource.keys:
            case TAxisSource.keys_exp: {
                    // Holding the nitro key gives 1, which is above the 0.25 threshold and starts
                    // a shot as soon as one is allowed.
                    kThrottle_ntr = (GInput.GetKey(inputThrottleKeyForNitro)) ? (1.0f) : (0.0f);
                    break;
                }
            case TAxisSource.unity_axis: {
                    // The remapped axis is above 0.25 whenever the raw axis is above -0.5. A
                    // centred axis (0.5) therefore starts a shot as soon as one is allowed, unless
                    // the axis is held below -0.5.
                    kThrottle_ntr = (GInput.GetAxis(inputThrottleNitroSourceUnityAxis) * 0.5f + 0.5f);
                    break;
                }
            case TAxisSource.inv_unity_axis: {
                    kThrottle_ntr = (-GInput.GetAxis(inputThrottleNitroSourceUnityAxis) * 0.5f + 0.5f);
                    break;
                }
            case TAxisSource.unity_axis_exp: {
                    kThrottle_ntr = ProcessInputAxisPow((GInput.GetAxis(inputThrottleNitroSourceUnityAxis) * 0.5f + 0.5f), inputThrottleSourceExpK);
                    break;
                }
            case TAxisSource.inv_unity_axis_exp: {
                    kThrottle_ntr = ProcessInputAxisPow((-GInput.GetAxis(inputThrottleNitroSourceUnityAxis) * 0.5f + 0.5f), inputThrottleSourceExpK);
                    break;
                }
            case TAxisSource.mix: {
                    kThrottle_ntr = ((GInput.GetKey(inputThrottleKeyForNitro)) ? (1.0f) : (0.0f)) +
                                    GInput.GetAxis(inputThrottleNitroSourceUnityAxis)*0.5f + 0.5f - 0.5f;
                    break;
                }
            case TAxisSource.inv_mix: {
                    kThrottle_ntr = ((GInput.GetKey(inputThrottleKeyForNitro)) ? (1.0f) : (0.0f)) -
                                    GInput.GetAxis(inputThrottleNitroSourceUnityAxis) * 0.5f + 0.5f - 0.5f;
                    break;
                }
            case TAxisSource.mix_exp: {
                    kThrottle_ntr = ((GInput.GetKey(inputThrottleKeyForNitro)) ? (1.0f) : (0.0f)) +
                                    ProcessInputAxisPow((GInput.GetAxis(inputThrottleNitroSourceUnityAxis) * 0.5f + 0.5f), inputThrottleSourceExpK) - 0.5f;
                    break;
                }
            case TAxisSource.inv_mix_exp: {
                    kThrottle_ntr = ((GInput.GetKey(inputThrottleKeyForNitro)) ? (1.0f) : (0.0f)) +
                                    ProcessInputAxisPow((-GInput.GetAxis(inputThrottleNitroSourceUnityAxis) * 0.5f + 0.5f), inputThrottleSourceExpK) - 0.5f;
                    break;
                }
        }
        // Clamped like the afterburner, so the mix sums stay within 0..1 before the 0.25 test.
        kThrottle_ntr = ProcessInputAxisClamp(kThrottle_ntr, 0.0f, 1.0f);

        // THROTTLE REVERSE
        switch (inputThrottleReverseSource) {
            case TAxisSource.user: {
                    // User mode only keeps an externally written reverse factor within 0..1.
                    kThrottle_rev = Mathf.Clamp01(kThrottle_rev);
                    break;
                }
            default: {
                    // With none, the default, there is no reverse, and the throttle output follows
                    // the afterburner or forward throttle.
                    kThrottle_rev = 0.0f;
                    break;
                }
            case TAxisSource.keys:
            case TAxisSource.keys_exp: {
                    // Holding the reverse key gives 1. In the output stage reverse beats both the
                    // afterburner and the forward throttle.
                    kThrottle_rev = (GInput.GetKey(inputThrottleKeyForReverse)) ? (1.0f) : (0.0f);
                    break;
                }
            case TAxisSource.unity_axis: {
                    // As with the afterburner, a centred axis already yields 0.5 and so engages
                    // reverse in the output stage. Only an axis at -1 gives exactly 0.
                    kThrottle_rev = (GInput.GetAxis(inputThrottleReverseSourceUnityAxis) * 0.5f + 0.5f);
                    break;
                }
            case TAxisSource.inv_unity_axis: {
                    kThrottle_rev = (-GInput.GetAxis(inputThrottleReverseSourceUnityAxis) * 0.5f + 0.5f);
                    break;
                }
            case TAxisSource.unity_axis_exp: {
                    kThrottle_rev = ProcessInputAxisPow((GInput.GetAxis(inputThrottleReverseSourceUnityAxis) * 0.5f + 0.5f), inputThrottleSourceExpK);
                    break;
                }
            case TAxisSource.inv_unity_axis_exp: {
                    kThrottle_rev = ProcessInputAxisPow((-GInput.GetAxis(inputThrottleReverseSourceUnityAxis) * 0.5f + 0.5f), inputThrottleSourceExpK);
                    break;
                }
            case TAxisSource.mix: {
                    kThrottle_rev = ((GInput.GetKey(inputThrottleKeyForReverse)) ? (1.0f) : (0.0f)) +
                                    GInput.GetAxis(inputThrottleReverseSourceUnityAxis) * 0.5f + 0.5f - 0.5f;
                    break;
                }
            case TAxisSource.inv_mix: {
                    kThrottle_rev = ((GInput.GetKey(inputThrottleKeyForReverse)) ? (1.0f) : (0.0f)) -
                                     GInput.GetAxis(inputThrottleReverseSourceUnityAxis) * 0.5f + 0.5f - 0.5f;
                    break;
                }
            case TAxisSource.mix_exp: {
                    kThrottle_rev = ((GInput.GetKey(inputThrottleKeyForReverse)) ? (1.0f) : (0.0f)) +
                                     ProcessInputAxisPow((GInput.GetAxis(inputThrottleReverseSourceUnityAxis) * 0.5f + 0.5f), inputThrottleSourceExpK) - 0.5f;
                    break;
                }
            case TAxisSource.inv_mix_exp: {
                    kThrottle_rev = ((GInput.GetKey(inputThrottleKeyForReverse)) ? (1.0f) : (0.0f)) +
                                     ProcessInputAxisPow((-GInput.GetAxis(inputThrottleReverseSourceUnityAxis) * 0.5f + 0.5f), inputThrottleSourceExpK) - 0.5f;
                    break;
                }
        }
        // Clamped to 0..1. The negative reverse multiplier is applied only in the throttle output
        // stage.
        kThrottle_rev = ProcessInputAxisClamp(kThrottle_rev, 0.0f, 1.0f);

        // THROTTLE UP DOWN KEYS
        switch (inputThrottleSource) {
            case TAxisSource.user: {
                    // In user mode inputThrottle_internal2 is written from elsewhere and only
                    // clamped here.
                    inputThrottle_internal2 = Mathf.Clamp01(inputThrottle_internal2);
                    break;
                }
            case TAxisSource.keys:
            case TAxisSource.keys_exp:
                {
                    // Key modes read the lever value from the UISlider on speedVSlider on every
                    // call. That object must exist and carry a UISlider, or this line fails. The
                    // step and preset keys are not read in these modes.
                    inputThrottle_internal2 = speedVSlider.GetComponent<UISlider>().value;
                    break;
                }
            case TAxisSource.mix:
            case TAxisSource.inv_mix: {
                    // Only mix and inv_mix use the step keys. Each call with a step key held moves
                    // the lever by inputThrottleIncrementDecrementStep and clamps it, so at the
                    // default 0.01 a held key takes the lever from 0 to 1 in 100 calls. mix_exp,
                    // inv_mix_exp and the axis modes are not listed, so in those modes the lever
                    // keeps its last value.
                    if (GInput.GetKey(inputThrottleKeyForIncrement)) {
                        inputThrottle_internal2 += inputThrottleIncrementDecrementStep;
                        if (inputThrottle_internal2 > 1.0f)
                            inputThrottle_internal2 = 1.0f;
                    }
                    if (GInput.GetKey(inputThrottleKeyForDecrement)) {
                        inputThrottle_internal2 -= inputThrottleIncrementDecrementStep;
                        if (inputThrottle_internal2 < 0.0f)
                            inputThrottle_internal2 = 0.0f;
                    }

                    // The preset keys run after the step keys and each one overwrites the lever,
                    // so they take precedence over stepping. If several are held, the last one
                    // checked, the highest percentage, takes effect.
                    if (GInput.GetKey(inputThrottleKeyFor0p))
                        inputThrottle_internal2 = 0.0f;
                    if (GInput.GetKey(inputThrottleKeyFor10p))
                        inputThrottle_internal2 = 0.1f;
                    if (GInput.GetKey(inputThrottleKeyFor20p))
                        inputThrottle_internal2 = 0.2f;
                    if (GInput.GetKey(inputThrottleKeyFor30p))
                        inputThrottle_internal2 = 0.3f;
                    if (GInput.GetKey(inputThrottleKeyFor40p))
                        inputThrottle_internal2 = 0.4f;
                    if (GInput.GetKey(inputThrottleKeyFor50p))
                        inputThrottle_internal2 = 0.5f;
                    if (GInput.GetKey(inputThrottleKeyFor60p))
                        inputThrottle_internal2 = 0.6f;
                    if (GInput.GetKey(inputThrottleKeyFor70p))
                        inputThrottle_internal2 = 0.7f;
                    if (GInput.GetKey(inputThrottleKeyFor80p))
                        inputThrottle_internal2 = 0.8f;
                    if (GInput.GetKey(inputThrottleKeyFor90p))
                        inputThrottle_internal2 = 0.9f;
                    if (GInput.GetKey(inputThrottleKeyFor100p))
                        inputThrottle_internal2 = 1.0f;

                    break;
                }
        }

        // THROTTLE RESULT
        switch (inputThrottleSource) {
            case TAxisSource.user: {
                    // User mode only clamps an externally written inputThrottle_internal.
                    inputThrottle_internal = Mathf.Clamp01(inputThrottle_internal);
                    break;
                }
            default: {
                    // For none and any value not listed, the throttle decays toward 0. Each call
                    // keeps 1 - f of the old value, so with f = 0.1 a throttle of 1 falls to 0.9,
                    // then 0.81, then 0.729.
                    inputThrottle_internal = inputThrottle_internal * (1.0f - inputThrottleGlobalSmoothFilter) + inputThrottleGlobalSmoothFilter * 0.0f;
                    break;
                }
            case TAxisSource.keys:
            case TAxisSource.keys_exp: {
                    // Every mode blends its target into inputThrottle_internal with the same
                    // exponential filter, new = old*(1-f) + target*f. Moving from 0 toward a
                    // target of 1 with f = 0.1, the value goes 0.1, 0.19, 0.271, and reaches about
                    // 0.65 after ten calls.
                    inputThrottle_internal = inputThrottle_internal * (1.0f - inputThrottleGlobalSmoothFilter) + inputThrottleGlobalSmoothFilter * (inputThrottle_internal2);
                    break;
                }
            case TAxisSource.unity_axis: {
                    inputThrottle_internal = inputThrottle_internal * (1.0f - inputThrottleGlobalSmoothFilter) +
                                          inputThrottleGlobalSmoothFilter * (GInput.GetAxis(inputThrottleSourceUnityAxis) * 0.5f + 0.5f);
                    break;
                }
            case TAxisSource.inv_unity_axis: {
                    inputThrottle_internal = inputThrottle_internal * (1.0f - inputThrottleGlobalSmoothFilter) +
                                          inputThrottleGlobalSmoothFilter * (-GInput.GetAxis(inputThrottleSourceUnityAxis) * 0.5f + 0.5f);
                    break;
                }
            case TAxisSource.unity_axis_exp: {
                    inputThrottle_internal = inputThrottle_internal * (1.0f - inputThrottleGlobalSmoothFilter) +
                                          inputThrottleGlobalSmoothFilter * (ProcessInputAxisPow((GInput.GetAxis(inputThrottleSourceUnityAxis) * 0.5f + 0.5f), inputThrottleSourceExpK));
                    break;
                }
            case TAxisSource.inv_unity_axis_exp: {
                    inputThrottle_internal = inputThrottle_internal * (1.0f - inputThrottleGlobalSmoothFilter) +
                                          inputThrottleGlobalSmoothFilter * (ProcessInputAxisPow((-GInput.GetAxis(inputThrottleSourceUnityAxis) * 0.5f + 0.5f), inputThrottleSourceExpK));
                    break;
                }
            case TAxisSource.mix: {
                    inputThrottle_internal = inputThrottle_internal * (1.0f - inputThrottleGlobalSmoothFilter) +
                                          inputThrottleGlobalSmoothFilter * (inputThrottle_internal2 + (GInput.GetAxis(inputThrottleSourceUnityAxis)*0.5f + 0.5f) - 0.5f);
                    break;
                }
            case TAxisSource.inv_mix: {
                    inputThrottle_internal = inputThrottle_internal * (1.0f - inputThrottleGlobalSmoothFilter) +
                                          inputThrottleGlobalSmoothFilter * (inputThrottle_internal2 + (-GInput.GetAxis(inputThrottleSourceUnityAxis)*0.5f + 0.5f) -0.5f);
                    break;
                }
            case TAxisSource.mix_exp: {
                    inputThrottle_internal = inputThrottle_internal * (1.0f - inputThrottleGlobalSmoothFilter) +
                                          inputThrottleGlobalSmoothFilter * (inputThrottle_internal2 + (ProcessInputAxisPow((GInput.GetAxis(inputThrottleSourceUnityAxis)*0.5f + 0.5f), inputThrottleSourceExpK)) - 0.5f);
                    break;
                }
            case TAxisSource.inv_mix_exp: {
                    inputThrottle_internal = inputThrottle_internal * (1.0f - inputThrottleGlobalSmoothFilter) +
                                          inputThrottleGlobalSmoothFilter * (inputThrottle_internal2 + (ProcessInputAxisPow((-GInput.GetAxis(inputThrottleSourceUnityAxis) * 0.5f + 0.5f), inputThrottleSourceExpK)) - 0.5f);
                    break;
                }
        }
        // The clamp keeps the forward throttle within 0..1 even when a mix sum overshoots. Only
        // the afterburner and reverse multipliers below take the final output outside that range.
        inputThrottle_internal = ProcessInputAxisClamp(inputThrottle_internal, 0.0f, 1.0f);

        // THROTTLE OUTPUT
        if (inputThrottleSource != TAxisSource.user && inputThrottleAfterburnerSource != TAxisSource.user) {
            // The output stage runs only when neither the throttle nor the afterburner is in user
            // mode. Otherwise inputThrottle_output is left to whatever writes it. Reverse beats
            // afterburner, afterburner beats the forward throttle, and the chosen target is
            // blended in with inputThrottleKeySmoothFilter. With full reverse, the default -0.5
            // multiplier and f = 0.1, an output of 0.8 becomes 0.8*0.9 - 0.05 = 0.67, heading for
            // -0.5.
            if (kThrottle_rev > 0) {
                inputThrottle_output = inputThrottle_output * (1.0f - inputThrottleKeySmoothFilter) +
                                 kThrottle_rev*inputThrottleReverseMultiplier * inputThrottleKeySmoothFilter;

            } else if (kThrottle_aft > 0) {
                // The afterburner target is kThrottle_aft times
                // inputThrottleAfterburnerMultiplier. With the default 1.5, full afterburner
                // drives the output toward 1.5, and nothing clamps it afterwards.
                inputThrottle_output = inputThrottle_output * (1.0f - inputThrottleKeySmoothFilter) +
                                 kThrottle_aft*inputThrottleAfterburnerMultiplier * inputThrottleKeySmoothFilter;

            } else {
                // With no reverse or afterburner, the output follows the smoothed forward
                // throttle. Two filters then act in series: the global filter into
                // inputThrottle_internal and the key filter here.
                inputThrottle_output = inputThrottle_output * (1.0f - inputThrottleKeySmoothFilter) +
                                 inputThrottle_internal * inputThrottleKeySmoothFilter;

            }
        }
        // THROTTLE NITRO
        if (kThrottle_ntr_time > 0) {
            // A running shot counts its remaining time down and eases the multiplier toward
            // inputThrottleNitroMultiplier. From 1, with the defaults (2.0, filter 0.1), it goes
            // 1.1, 1.19, 1.271. The default 3 seconds lasts 150 calls at a fixed step of 0.02 s.
            kThrottle_ntr_time -= Time.fixedDeltaTime;
            kThrottle_ntr_multiplier = kThrottle_ntr_multiplier * (1.0f - inputThrottleNitroFilter) +
                                       inputThrottleNitroMultiplier * inputThrottleNitroFilter;
        } else {
            // When the time has run out, the multiplier eases back toward 1. It snaps to exactly 1
            // once it is within 0.01, because the filter alone would only approach 1 without
            // reaching it. A new shot cannot start until this return has finished.
            if (kThrottle_ntr_multiplier > 1.01f) {
                kThrottle_ntr_multiplier = kThrottle_ntr_multiplier * (1.0f - inputThrottleNitroFilter) +
                                                                1.0f * inputThrottleNitroFilter;
                if (kThrottle_ntr_multiplier <= 1.01f) {
                    kThrottle_ntr_multiplier = 1.0f;
                }
            } else {
                // In the idle state a shot starts when the nitro factor is above 0.25 and shots
                // remain. Starting one reloads the timer and uses up one of
                // inputThrottleNitroCount. Nothing in this method refills the count, so the
                // default allows three shots. Holding the key through a shot starts the next one
                // once the multiplier is back at 1.
                if (kThrottle_ntr > 0.25f && inputThrottleNitroCount > 0) {
                    kThrottle_ntr_time = inputThrottleNitroTime;
                    inputThrottleNitroCount--;
                }
            }
        }

        // ELEVATOR
        switch (inputElevatorSource) {
            case TAxisSource.user: {
                    // User mode only clamps inputElevator_internal, which the output switch does
                    // not read in user mode.
                    inputElevator_internal = Mathf.Clamp01(inputElevator_internal);
                    break;
                }
            case TAxisSource.keys:
            case TAxisSource.keys_exp:
            case TAxisSource.mix:
            case TAxisSource.mix_exp:
            case TAxisSource.inv_mix:
            case TAxisSource.inv_mix_exp: {
                    // Key and mix modes model the stick with two keys. The internal value eases
                    // toward 1 for the increment key, toward 0 for the decrement key, and toward
                    // 0.5 when both or neither are held, so releasing the keys re-centres it. From
                    // centre with f = 0.1, holding increment gives 0.55, 0.595, 0.6355. Axis-only
                    // modes skip this and leave the value as it was.
                    if (GInput.GetKey(inputElevatorKeyForIncrement) && GInput.GetKey(inputElevatorKeyForDecrement)) {
                        inputElevator_internal = inputElevator_internal * (1.0f - inputElevatorKeySmoothFilter) +
                                          inputElevatorKeySmoothFilter * 0.5f;
                    } else {
                        if (GInput.GetKey(inputElevatorKeyForIncrement)) {
                            inputElevator_internal = inputElevator_internal * (1.0f - inputElevatorKeySmoothFilter) +
                                              inputElevatorKeySmoothFilter * 1.0f;
                        } else {
                            if (GInput.GetKey(inputElevatorKeyForDecrement)) {
                                inputElevator_internal = inputElevator_internal * (1.0f - inputElevatorKeySmoothFilter) +
                                                  inputElevatorKeySmoothFilter * 0.0f;
                            } else {
                                inputElevator_internal = inputElevator_internal * (1.0f - inputElevatorKeySmoothFilter) +
                                                  inputElevatorKeySmoothFilter * 0.5f;
                            }
                        }
                    }
                    break;
                }
        }
        // The second pass builds the output. Trim is added to the position, sensitivity scales the
        // deflection from 0.5, and the result is blended in by inputElevatorGlobalSmoothFilter.
        // Because trim is added before scaling, its effect grows with sensitivity: trim 0.05 at
        // sensitivity 2 puts the neutral output at 0.6.
        switch (inputElevatorSource) {
            case TAxisSource.user: {
                    // In user mode the output is written elsewhere, so trim and sensitivity are
                    // not applied here.
                    inputElevator_output = Mathf.Clamp01(inputElevator_output);
                    break;
                }
            default: {
                    // For none, only trim sets the target, so the surface settles at its trimmed
                    // neutral, 0.5 + trim*sensitivity.
                    inputElevator_output = inputElevator_output * (1.0f - inputElevatorGlobalSmoothFilter) +
                                     inputElevatorGlobalSmoothFilter * ProcessInputSensivity(inputElevatorTrim + 0.5f, TSensivityChannel.elevator);
                    break;
                }
            case TAxisSource.keys: {
                    // Keys use the eased two-key position directly, so the output follows the
                    // internal value through a second filter.
                    inputElevator_output = inputElevator_output * (1.0f - inputElevatorGlobalSmoothFilter) +
                                  inputElevatorGlobalSmoothFilter * ProcessInputSensivity(inputElevatorTrim + inputElevator_internal, TSensivityChannel.elevator);
                    break;
                }
            case TAxisSource.keys_exp: {
                    // The curve bends the key position before trim is added, so the trim offset
                    // itself is not reshaped by the exponent.
                    inputElevator_output = inputElevator_output * (1.0f - inputElevatorGlobalSmoothFilter) +
                                  inputElevatorGlobalSmoothFilter * ProcessInputSensivity(inputElevatorTrim + ProcessInputAxisPow(inputElevator_internal, inputElevatorSourceExpK), TSensivityChannel.elevator);
                    break;
                }
            case TAxisSource.unity_axis: {
                    // The axis is remapped to 0..1 and trimmed. An axis at -0.4 with trim 0 and
                    // sensitivity 1 targets 0.3.
                    inputElevator_output = inputElevator_output * (1.0f - inputElevatorGlobalSmoothFilter) +
                                  inputElevatorGlobalSmoothFilter * ProcessInputSensivity(
                                                                           inputElevatorTrim + (GInput.GetAxis(inputElevatorSourceUnityAxis) * 0.5f + 0.5f), TSensivityChannel.elevator);
                    break;
                }
            case TAxisSource.inv_unity_axis: {
                    // Written without brackets, but equal to trim plus the inverted remapped axis,
                    // -axis*0.5+0.5.
                    inputElevator_output = inputElevator_output * (1.0f - inputElevatorGlobalSmoothFilter) +
                                  inputElevatorGlobalSmoothFilter * ProcessInputSensivity(
                                                                          inputElevatorTrim - GInput.GetAxis(inputElevatorSourceUnityAxis) * 0.5f + 0.5f, TSensivityChannel.elevator);
                    break;
                }
            case TAxisSource.unity_axis_exp: {
                    inputElevator_output = inputElevator_output * (1.0f - inputElevatorGlobalSmoothFilter) +
                                  inputElevatorGlobalSmoothFilter * ProcessInputSensivity(
                                                                           inputElevatorTrim + (ProcessInputAxisPow(GInput.GetAxis(inputElevatorSourceUnityAxis) * 0.5f + 0.5f, inputElevatorSourceExpK)), TSensivityChannel.elevator);
                    break;
                }
            case TAxisSource.inv_unity_axis_exp: {
                    inputElevator_output = inputElevator_output * (1.0f - inputElevatorGlobalSmoothFilter) +
                                  inputElevatorGlobalSmoothFilter * ProcessInputSensivity(
                                                                           inputElevatorTrim + (ProcessInputAxisPow(-GInput.GetAxis(inputElevatorSourceUnityAxis) * 0.5f + 0.5f, inputElevatorSourceExpK)), TSensivityChannel.elevator);
                    break;
                }
            case TAxisSource.mix: {
                    // Keys and axis each pass through trim and sensitivity, and the two are summed
                    // around 0.5. Trim therefore enters twice: with both inputs centred, trim t
                    // and sensitivity s give 0.5 + 2*t*s, for example 0.6 for t = 0.05 and s = 1.
                    inputElevator_output = inputElevator_output * (1.0f - inputElevatorGlobalSmoothFilter) +
                                  inputElevatorGlobalSmoothFilter * (ProcessInputSensivity(inputElevatorTrim + inputElevator_internal, TSensivityChannel.elevator) +
                                  ProcessInputSensivity(inputElevatorTrim + (GInput.GetAxis(inputElevatorSourceUnityAxis) * 0.5f + 0.5f), TSensivityChannel.elevator) - 0.5f);
                    break;
                }
            case TAxisSource.inv_mix: {
                    inputElevator_output = inputElevator_output * (1.0f - inputElevatorGlobalSmoothFilter) +
                                  inputElevatorGlobalSmoothFilter * (ProcessInputSensivity(inputElevatorTrim + inputElevator_internal, TSensivityChannel.elevator) +
                                  ProcessInputSensivity(inputElevatorTrim - GInput.GetAxis(inputElevatorSourceUnityAxis) * 0.5f + 0.5f, TSensivityChannel.elevator) - 0.5f);
                    break;
                }
            case TAxisSource.mix_exp: {
                    // Both the key position and the remapped axis are curved before trim, then
                    // combined as in mix.
                    inputElevator_output = inputElevator_output * (1.0f - inputElevatorGlobalSmoothFilter) +
                                  inputElevatorGlobalSmoothFilter * (ProcessInputSensivity(inputElevatorTrim + ProcessInputAxisPow(inputElevator_internal, inputElevatorSourceExpK), TSensivityChannel.elevator) +
                                  ProcessInputSensivity(inputElevatorTrim + ProcessInputAxisPow(GInput.GetAxis(inputElevatorSourceUnityAxis) * 0.5f + 0.5f, inputElevatorSourceExpK), TSensivityChannel.elevator) - 0.5f);
                    break;
                }
            case TAxisSource.inv_mix_exp: {
                    inputElevator_output = inputElevator_output * (1.0f - inputElevatorGlobalSmoothFilter) +
                                  inputElevatorGlobalSmoothFilter * (ProcessInputSensivity(inputElevatorTrim + ProcessInputAxisPow(inputElevator_internal, inputElevatorSourceExpK), TSensivityChannel.elevator) +
                                  ProcessInputSensivity(inputElevatorTrim + ProcessInputAxisPow(-GInput.GetAxis(inputElevatorSourceUnityAxis) * 0.5f + 0.5f, inputElevatorSourceExpK), TSensivityChannel.elevator) - 0.5f);
                    break;
                }
        }
        // The clamp holds the elevator within 0..1 after trim, sensitivity and mix sums. At
        // sensitivity 2 the output reaches an end at half deflection, where the remapped axis is
        // 0.75 or 0.25.
        inputElevator_output = ProcessInputAxisClamp(inputElevator_output, 0.0f, 1.0f);

        // AILERONS
        switch (inputAileronsSource) {
            case TAxisSource.user: {
                    // The ailerons repeat the elevator logic with their own keys, filters,
                    // exponent, axis and trim, under the same sensitivity.
                    inputAilerons_internal = Mathf.Clamp01(inputAilerons_internal);
                    break;
                }
            case TAxisSource.keys:
            case TAxisSource.keys_exp:
            case TAxisSource.mix:
            case TAxisSource.mix_exp:
            case TAxisSource.inv_mix:
            case TAxisSource.inv_mix_exp: {
                    // Both aileron keys held counts as centred, the same as neither, so opposite
                    // keys cancel rather than one winning.
                    if (GInput.GetKey(inputAileronsKeyForIncrement) && GInput.GetKey(inputAileronsKeyForDecrement)) {
                        inputAilerons_internal = inputAilerons_internal * (1.0f - inputAileronsKeySmoothFilter) +
                                          inputAileronsKeySmoothFilter * 0.5f;
                    } else {
                        if (GInput.GetKey(inputAileronsKeyForIncrement)) {
                            inputAilerons_internal = inputAilerons_internal * (1.0f - inputAileronsKeySmoothFilter) +
                                              inputAileronsKeySmoothFilter * 1.0f;
                        } else {
                            if (GInput.GetKey(inputAileronsKeyForDecrement)) {
                                inputAilerons_internal = inputAilerons_internal * (1.0f - inputAileronsKeySmoothFilter) +
                                                  inputAileronsKeySmoothFilter * 0.0f;
                            } else {
                                inputAilerons_internal = inputAilerons_internal * (1.0f - inputAileronsKeySmoothFilter) +
                                                  inputAileronsKeySmoothFilter * 0.5f;
                            }
                        }
                    }
                    break;
                }
        }
        // The output stage matches the elevator's: trim, then the shared sensitivity, then
        // inputAileronsGlobalSmoothFilter.
        switch (inputAileronsSource) {
            case TAxisSource.user: {
                    inputAilerons_output = Mathf.Clamp01(inputAilerons_output);
                    break;
                }
            default: {
                    // For none, the ailerons settle at 0.5 + inputAileronsTrim*sensitivity.
                    inputAilerons_output = inputAilerons_output * (1.0f - inputAileronsGlobalSmoothFilter) +
                                     inputAileronsGlobalSmoothFilter * ProcessInputSensivity(inputAileronsTrim + 0.5f, TSensivityChannel.ailerons);
                    break;
                }
            case TAxisSource.keys: {
                    inputAilerons_output = inputAilerons_output * (1.0f - inputAileronsGlobalSmoothFilter) +
                                  inputAileronsGlobalSmoothFilter * ProcessInputSensivity(inputAileronsTrim + inputAilerons_internal, TSensivityChannel.ailerons);
                    break;
                }
            case TAxisSource.keys_exp: {
                    inputAilerons_output = inputAilerons_output * (1.0f - inputAileronsGlobalSmoothFilter) +
                                  inputAileronsGlobalSmoothFilter * ProcessInputSensivity(inputAileronsTrim + ProcessInputAxisPow(inputAilerons_internal, inputAileronsSourceExpK), TSensivityChannel.ailerons);
                    break;
                }
            case TAxisSource.unity_axis: {
                    inputAilerons_output = inputAilerons_output * (1.0f - inputAileronsGlobalSmoothFilter) +
                                  inputAileronsGlobalSmoothFilter * ProcessInputSensivity(
                                                                           inputAileronsTrim + (GInput.GetAxis(inputAileronsSourceUnityAxis) * 0.5f + 0.5f), TSensivityChannel.ailerons);
                    break;
                }
            case TAxisSource.inv_unity_axis: {
                    inputAilerons_output = inputAilerons_output * (1.0f - inputAileronsGlobalSmoothFilter) +
                                  inputAileronsGlobalSmoothFilter * ProcessInputSensivity(
                                                                          inputAileronsTrim - GInput.GetAxis(inputAileronsSourceUnityAxis) * 0.5f + 0.5f, TSensivityChannel.ailerons);
                    break;
                }
            case TAxisSource.unity_axis_exp: {
                    inputAilerons_output = inputAilerons_output * (1.0f - inputAileronsGlobalSmoothFilter) +
                                  inputAileronsGlobalSmoothFilter * ProcessInputSensivity(
                                                                           inputAileronsTrim + (ProcessInputAxisPow(GInput.GetAxis(inputAileronsSourceUnityAxis) * 0.5f + 0.5f, inputAileronsSourceExpK)), TSensivityChannel.ailerons);
                    break;
                }
            case TAxisSource.inv_unity_axis_exp: {
                    inputAilerons_output = inputAilerons_output * (1.0f - inputAileronsGlobalSmoothFilter) +
                                  inputAileronsGlobalSmoothFilter * ProcessInputSensivity(
                                                                           inputAileronsTrim + (ProcessInputAxisPow(-GInput.GetAxis(inputAileronsSourceUnityAxis) * 0.5f + 0.5f, inputAileronsSourceExpK)), TSensivityChannel.ailerons);
                    break;
                }
            case TAxisSource.mix: {
                    // As for the elevator, the aileron trim goes into both terms of the mix, so
                    // its offset at centre is doubled.
                    inputAilerons_output = inputAilerons_output * (1.0f - inputAileronsGlobalSmoothFilter) +
                                  inputAileronsGlobalSmoothFilter * (ProcessInputSensivity(inputAileronsTrim + inputAilerons_internal, TSensivityChannel.ailerons) +
                                  ProcessInputSensivity(inputAileronsTrim + (GInput.GetAxis(inputAileronsSourceUnityAxis) * 0.5f + 0.5f), TSensivityChannel.ailerons) - 0.5f);
                    break;
                }
            case TAxisSource.inv_mix: {
                    inputAilerons_output = inputAilerons_output * (1.0f - inputAileronsGlobalSmoothFilter) +
                                  inputAileronsGlobalSmoothFilter * (ProcessInputSensivity(inputAileronsTrim + inputAilerons_internal, TSensivityChannel.ailerons) +
                                  ProcessInputSensivity(inputAileronsTrim - GInput.GetAxis(inputAileronsSourceUnityAxis) * 0.5f + 0.5f, TSensivityChannel.ailerons) - 0.5f);
                    break;
                }
            case TAxisSource.mix_exp: {
                    inputAilerons_output = inputAilerons_output * (1.0f - inputAileronsGlobalSmoothFilter) +
                                  inputAileronsGlobalSmoothFilter * (ProcessInputSensivity(inputAileronsTrim + ProcessInputAxisPow(inputAilerons_internal, inputAileronsSourceExpK), TSensivityChannel.ailerons) +
                                  ProcessInputSensivity(inputAileronsTrim + ProcessInputAxisPow(GInput.GetAxis(inputAileronsSourceUnityAxis) * 0.5f + 0.5f, inputAileronsSourceExpK), TSensivityChannel.ailerons) - 0.5f);
                    break;
                }
            case TAxisSource.inv_mix_exp: {
                    inputAilerons_output = inputAilerons_output * (1.0f - inputAileronsGlobalSmoothFilter) +
                                  inputAileronsGlobalSmoothFilter * (ProcessInputSensivity(inputAileronsTrim + ProcessInputAxisPow(inputAilerons_internal, inputAileronsSourceExpK), TSensivityChannel.ailerons) +
                                  ProcessInputSensivity(inputAileronsTrim + ProcessInputAxisPow(-GInput.GetAxis(inputAileronsSourceUnityAxis) * 0.5f + 0.5f, inputAileronsSourceExpK), TSensivityChannel.ailerons) - 0.5f);
                    break;
                }
        }
        // Clamped to 0..1 like the other surfaces.
        inputAilerons_output = ProcessInputAxisClamp(inputAilerons_output, 0.0f, 1.0f);

        // RUDDER
        switch (inputRudderSource) {
            case TAxisSource.user: {
                    // The rudder follows the same two-stage pattern with its own keys, filters,
                    // exponent, axis and trim.
                    inputRudder_internal = Mathf.Clamp01(inputRudder_internal);
                    break;
                }
            case TAxisSource.keys:
            case TAxisSource.keys_exp:
            case TAxisSource.mix:
            case TAxisSource.mix_exp:
            case TAxisSource.inv_mix:
            case TAxisSource.inv_mix_exp: {
                    // Both rudder keys held, or neither, eases the rudder back toward 0.5.
                    if (GInput.GetKey(inputRudderKeyForIncrement) && GInput.GetKey(inputRudderKeyForDecrement)) {
                        inputRudder_internal = inputRudder_internal * (1.0f - inputRudderKeySmoothFilter) +
                                          inputRudderKeySmoothFilter * 0.5f;
                    } else {
                        if (GInput.GetKey(inputRudderKeyForIncrement)) {
                            inputRudder_internal = inputRudder_internal * (1.0f - inputRudderKeySmoothFilter) +
                                              inputRudderKeySmoothFilter * 1.0f;
                        } else {
                            if (GInput.GetKey(inputRudderKeyForDecrement)) {
                                inputRudder_internal = inputRudder_internal * (1.0f - inputRudderKeySmoothFilter) +
                                                  inputRudderKeySmoothFilter * 0.0f;
                            } else {
                                inputRudder_internal = inputRudder_internal * (1.0f - inputRudderKeySmoothFilter) +
                                                  inputRudderKeySmoothFilter * 0.5f;
                            }
                        }
                    }
                    break;
                }
        }
        // The rudder output applies inputRudderTrim and the shared sensitivity, then blends by
        // inputRudderGlobalSmoothFilter.
        switch (inputRudderSource) {
            case TAxisSource.user: {
                    inputRudder_output = Mathf.Clamp01(inputRudder_output);
                    break;
                }
            default: {
                    // For none, the rudder settles at its trimmed neutral.
                    inputRudder_output = inputRudder_output * (1.0f - inputRudderGlobalSmoothFilter) +
                                     inputRudderGlobalSmoothFilter * ProcessInputSensivity(inputRudderTrim + 0.5f, TSensivityChannel.rudder);
                    break;
                }
            case TAxisSource.keys: {
                    inputRudder_output = inputRudder_output * (1.0f - inputRudderGlobalSmoothFilter) +
                                  inputRudderGlobalSmoothFilter * ProcessInputSensivity(inputRudderTrim + inputRudder_internal, TSensivityChannel.rudder);
                    break;
                }
            case TAxisSource.keys_exp: {
                    // The exponent applies to the key position only, before trim is added.
                    inputRudder_output = inputRudder_output * (1.0f - inputRudderGlobalSmoothFilter) +
                                  inputRudderGlobalSmoothFilter * ProcessInputSensivity(
                                                                           inputRudderTrim + ProcessInputAxisPow(inputRudder_internal, inputRudderSourceExpK), TSensivityChannel.rudder);
                    break;
                }
            case TAxisSource.unity_axis: {
                    inputRudder_output = inputRudder_output * (1.0f - inputRudderGlobalSmoothFilter) +
                                  inputRudderGlobalSmoothFilter * ProcessInputSensivity(
                                                                           inputRudderTrim + (GInput.GetAxis(inputRudderSourceUnityAxis) * 0.5f + 0.5f), TSensivityChannel.rudder);
                    break;
                }
            case TAxisSource.inv_unity_axis: {
                    inputRudder_output = inputRudder_output * (1.0f - inputRudderGlobalSmoothFilter) +
                                  inputRudderGlobalSmoothFilter * ProcessInputSensivity(
                                                                          inputRudderTrim - GInput.GetAxis(inputRudderSourceUnityAxis) * 0.5f + 0.5f, TSensivityChannel.rudder);
                    break;
                }
            case TAxisSource.unity_axis_exp: {
                    inputRudder_output = inputRudder_output * (1.0f - inputRudderGlobalSmoothFilter) +
                                  inputRudderGlobalSmoothFilter * ProcessInputSensivity(
                                                                           inputRudderTrim + ProcessInputAxisPow(GInput.GetAxis(inputRudderSourceUnityAxis) * 0.5f + 0.5f, inputRudderSourceExpK), TSensivityChannel.rudder);
                    break;
                }
            case TAxisSource.inv_unity_axis_exp: {
                    inputRudder_output = inputRudder_output * (1.0f - inputRudderGlobalSmoothFilter) +
                                  inputRudderGlobalSmoothFilter * ProcessInputSensivity(
                                                                           inputRudderTrim + ProcessInputAxisPow(-GInput.GetAxis(inputRudderSourceUnityAxis) * 0.5f + 0.5f, inputRudderSourceExpK), TSensivityChannel.rudder);
                    break;
                }
            case TAxisSource.mix: {
                    // The rudder trim also enters both mix terms, doubling its offset at centre.
                    inputRudder_output = inputRudder_output * (1.0f - inputRudderGlobalSmoothFilter) +
                                  inputRudderGlobalSmoothFilter * (ProcessInputSensivity(inputRudderTrim + inputRudder_internal, TSensivityChannel.rudder) +
                                  ProcessInputSensivity(inputRudderTrim + (GInput.GetAxis(inputRudderSourceUnityAxis) * 0.5f + 0.5f), TSensivityChannel.rudder) - 0.5f);
                    break;
                }
            case TAxisSource.inv_mix: {
                    inputRudder_output = inputRudder_output * (1.0f - inputRudderGlobalSmoothFilter) +
                                  inputRudderGlobalSmoothFilter * (ProcessInputSensivity(inputRudderTrim + inputRudder_internal, TSensivityChannel.rudder) +
                                  ProcessInputSensivity(inputRudderTrim - GInput.GetAxis(inputRudderSourceUnityAxis) * 0.5f + 0.5f, TSensivityChannel.rudder) - 0.5f);
                    break;
                }
            case TAxisSource.mix_exp: {
                    inputRudder_output = inputRudder_output * (1.0f - inputRudderGlobalSmoothFilter) +
                                  inputRudderGlobalSmoothFilter * (ProcessInputSensivity(inputRudderTrim + ProcessInputAxisPow(inputRudder_internal, inputRudderSourceExpK), TSensivityChannel.rudder) +
                                  ProcessInputSensivity(inputRudderTrim + ProcessInputAxisPow(GInput.GetAxis(inputRudderSourceUnityAxis) * 0.5f + 0.5f, inputRudderSourceExpK), TSensivityChannel.rudder) - 0.5f);
                    break;
                }
            case TAxisSource.inv_mix_exp: {
                    inputRudder_output = inputRudder_output * (1.0f - inputRudderGlobalSmoothFilter) +
                                  inputRudderGlobalSmoothFilter * (ProcessInputSensivity(inputRudderTrim + ProcessInputAxisPow(inputRudder_internal, inputRudderSourceExpK), TSensivityChannel.rudder) +
                                  ProcessInputSensivity(inputRudderTrim + ProcessInputAxisPow(-GInput.GetAxis(inputRudderSourceUnityAxis) * 0.5f + 0.5f, inputRudderSourceExpK), TSensivityChannel.rudder) - 0.5f);
                    break;
                }
        }
        // Clamped to 0..1 like the other surfaces.
        inputRudder_output = ProcessInputAxisClamp(inputRudder_output, 0.0f, 1.0f);

        // GEARS
        switch (inputGearsSource) {
            case TAxisSource.user: {
                    // User mode only clamps an externally written gear value.
                    inputGears_internal = Mathf.Clamp01(inputGears_internal);
                    break;
                }
            case TAxisSource.keys:
            case TAxisSource.keys_exp:
            case TAxisSource.mix:
            case TAxisSource.mix_exp:
            case TAxisSource.inv_mix:
            case TAxisSource.inv_mix_exp: {
                    // The toggle fires while the gear key is held or gearislem is set, but only
                    // when transform.position.y is above 10. Below that, gearislem stays set and
                    // is retried on every call. The target flips only when the eased value is near
                    // an end (above 0.9 or below 0.1), so presses in mid-travel do nothing. A held
                    // key flips the target again once the value reaches the other end.
                    if ((GInput.GetKey(inputGearsKeyForToggle)) || (gearislem)) {
                        if (transform.position.y > 10f) {
                            gearislem = false;
                            // Going from high to low plays soundGearup once, and going from low to
                            // high plays soundGeardn once.
                            if ((inputGears_internal > 0.9f)) {
                                inputGears_internal_enabled = false;
                                audio.PlayOneShot(soundGearup);
                            } else {
                                if ((inputGears_internal < 0.1f)) {
                                    inputGears_internal_enabled = true;
                                    audio.PlayOneShot(soundGeardn);
                                }
                            }
                        }
                    }

                    // The enabled flag sets the target: toward 1 when enabled and toward 0
                    // otherwise. The sprite name on touchGear is set on every call, so touchGear
                    // must carry a UISprite in these modes. The flag starts false, so the gear
                    // value stays at 0 until the first toggle.
                    if (inputGears_internal_enabled) {
                        inputGears_internal = inputGears_internal * (1.0f - inputGearsKeySmoothFilter) +
                                          inputGearsKeySmoothFilter * 1.0f;

                        touchGear.GetComponent<UISprite>().spriteName = "gear_on";
                    } else {
                        touchGear.GetComponent<UISprite>().spriteName = "gear_off";

                        inputGears_internal = inputGears_internal * (1.0f - inputGearsKeySmoothFilter) +
                                          inputGearsKeySmoothFilter * 0.0f;
                    }

                    break;
                }
        }
        // Unlike the surfaces, the gear output has no trim or sensitivity stage.
        switch (inputGearsSource) {
            case TAxisSource.user: {
                    inputGears_output = Mathf.Clamp01(inputGears_output);
                    break;
                }
            default: {
                    // For none, the gear output eases toward 1, not 0, unlike flaps, brakes and
                    // trails.
                    inputGears_output = inputGears_output * (1.0f - inputGearsGlobalSmoothFilter) + inputGearsGlobalSmoothFilter * 1.0f;
                    break;
                }
            case TAxisSource.keys: {
                    // Keys pass the eased toggle value on, so the output lags the toggle through
                    // two filters in series.
                    inputGears_output = inputGears_output * (1.0f - inputGearsGlobalSmoothFilter) + inputGearsGlobalSmoothFilter * inputGears_internal;
                    break;
                }
            case TAxisSource.keys_exp: {
                    inputGears_output = inputGears_output * (1.0f - inputGearsGlobalSmoothFilter) +
                                  inputGearsGlobalSmoothFilter * ProcessInputAxisPow(inputGears_internal, inputGearsSourceExpK);
                    break;
                }
            case TAxisSource.unity_axis: {
                    inputGears_output = inputGears_output * (1.0f - inputGearsGlobalSmoothFilter) +
                                  inputGearsGlobalSmoothFilter * (GInput.GetAxis(inputGearsSourceUnityAxis) * 0.5f + 0.5f);
                    break;
                }
            case TAxisSource.inv_unity_axis: {
                    inputGears_output = inputGears_output * (1.0f - inputGearsGlobalSmoothFilter) +
                                  inputGearsGlobalSmoothFilter * (-GInput.GetAxis(inputGearsSourceUnityAxis) * 0.5f + 0.5f);
                    break;
                }
            case TAxisSource.unity_axis_exp: {
                    inputGears_output = inputGears_output * (1.0f - inputGearsGlobalSmoothFilter) +
                                  inputGearsGlobalSmoothFilter * (ProcessInputAxisPow(GInput.GetAxis(inputGearsSourceUnityAxis) * 0.5f + 0.5f, inputGearsSourceExpK));
                    break;
                }
            case TAxisSource.inv_unity_axis_exp: {
                    inputGears_output = inputGears_output * (1.0f - inputGearsGlobalSmoothFilter) +
                                  inputGearsGlobalSmoothFilter * (ProcessInputAxisPow(-GInput.GetAxis(inputGearsSourceUnityAxis) * 0.5f + 0.5f, inputGearsSourceExpK));
                    break;
                }
            case TAxisSource.mix: {
                    // The toggle value plus the remapped axis, minus 0.5, so a centred axis adds
                    // nothing.
                    inputGears_output = inputGears_output * (1.0f - inputGearsGlobalSmoothFilter) +
                                  inputGearsGlobalSmoothFilter * (inputGears_internal + (GInput.GetAxis(inputGearsSourceUnityAxis) * 0.5f + 0.5f) - 0.5f);
                    break;
                }
            case TAxisSource.inv_mix: {
                    inputGears_output = inputGears_output * (1.0f - inputGearsGlobalSmoothFilter) +
                                  inputGearsGlobalSmoothFilter * (inputGears_internal - GInput.GetAxis(inputGearsSourceUnityAxis) * 0.5f + 0.5f - 0.5f);
                    break;
                }
            case TAxisSource.mix_exp: {
                    inputGears_output = inputGears_output * (1.0f - inputGearsGlobalSmoothFilter) +
                                  inputGearsGlobalSmoothFilter * (ProcessInputAxisPow(inputGears_internal, inputGearsSourceExpK) +
                                                                           ProcessInputAxisPow(GInput.GetAxis(inputGearsSourceUnityAxis) * 0.5f + 0.5f, inputGearsSourceExpK) - 0.5f);
                    break;
                }
            case TAxisSource.inv_mix_exp: {
                    inputGears_output = inputGears_output * (1.0f - inputGearsGlobalSmoothFilter) +
                                  inputGearsGlobalSmoothFilter * (ProcessInputAxisPow(inputGears_internal, inputGearsSourceExpK) +
                                                                           ProcessInputAxisPow(-GInput.GetAxis(inputGearsSourceUnityAxis) * 0.5f + 0.5f, inputGearsSourceExpK) - 0.5f);
                    break;
                }
        }
        // Clamped to 0..1.
        inputGears_output = ProcessInputAxisClamp(inputGears_output, 0.0f, 1.0f);

        // FLAPS
        switch (inputFlapsSource) {
            case TAxisSource.user: {
                    // User mode only clamps an externally written flaps value.
                    inputFlaps_internal = Mathf.Clamp01(inputFlaps_internal);
                    break;
                }
            case TAxisSource.keys:
            case TAxisSource.keys_exp:
            case TAxisSource.mix:
            case TAxisSource.mix_exp:
            case TAxisSource.inv_mix:
            case TAxisSource.inv_mix_exp: {
                    // The same toggle as the gear, triggered by the flaps key or flapsaction, with
                    // no height condition. flapsaction is cleared as soon as it is seen, even when
                    // the value is mid-travel and the toggle is ignored, so such a request is
                    // dropped.
                    if ((GInput.GetKey(inputFlapsKeyForToggle)) || (flapsaction)) {
                        flapsaction = false;
                        if ((inputFlaps_internal > 0.9f)) {
                            inputFlaps_internal_enabled = false;
                        } else {
                            if ((inputFlaps_internal < 0.1f)) {
                                inputFlaps_internal_enabled = true;
                            }
                        }
                    }

                    // The target and the touchFlaps sprite update as for the gear, so touchFlaps
                    // must carry a UISprite in these modes.
                    if (inputFlaps_internal_enabled) {
                        touchFlaps.GetComponent<UISprite>().spriteName = "flaps_on";

                        inputFlaps_internal = inputFlaps_internal * (1.0f - inputFlapsKeySmoothFilter) +
                                          inputFlapsKeySmoothFilter * 1.0f;
                    } else {
                        touchFlaps.GetComponent<UISprite>().spriteName = "flaps_off";

                        inputFlaps_internal = inputFlaps_internal * (1.0f - inputFlapsKeySmoothFilter) +
                                          inputFlapsKeySmoothFilter * 0.0f;
                    }
                    break;
                }
        }
        switch (inputFlapsSource) {
            case TAxisSource.user: {
                    inputFlaps_output = Mathf.Clamp01(inputFlaps_output);
                    break;
                }
            default: {
                    // For none, the flaps output eases toward 0.
                    inputFlaps_output = inputFlaps_output * (1.0f - inputFlapsGlobalSmoothFilter) + inputFlapsGlobalSmoothFilter * 0.0f;
                    break;
                }
            case TAxisSource.keys: {
                    // Keys pass the eased flaps value on through the global filter.
                    inputFlaps_output = inputFlaps_output * (1.0f - inputFlapsGlobalSmoothFilter) + inputFlapsGlobalSmoothFilter * inputFlaps_internal;
                    break;
                }
            case TAxisSource.keys_exp: {
                    inputFlaps_output = inputFlaps_output * (1.0f - inputFlapsGlobalSmoothFilter) +
                                  inputFlapsGlobalSmoothFilter * ProcessInputAxisPow(inputFlaps_internal, inputFlapsSourceExpK);
                    break;
                }
            case TAxisSource.unity_axis: {
                    inputFlaps_output = inputFlaps_output * (1.0f - inputFlapsGlobalSmoothFilter) +
                                  inputFlapsGlobalSmoothFilter * (GInput.GetAxis(inputFlapsSourceUnityAxis) * 0.5f + 0.5f);
                    break;
                }
            case TAxisSource.inv_unity_axis: {
                    inputFlaps_output = inputFlaps_output * (1.0f - inputFlapsGlobalSmoothFilter) +
                                  inputFlapsGlobalSmoothFilter * (-GInput.GetAxis(inputFlapsSourceUnityAxis) * 0.5f + 0.5f);
                    break;
                }
            case TAxisSource.unity_axis_exp: {
                    inputFlaps_output = inputFlaps_output * (1.0f - inputFlapsGlobalSmoothFilter) +
                                  inputFlapsGlobalSmoothFilter * (ProcessInputAxisPow(GInput.GetAxis(inputFlapsSourceUnityAxis) * 0.5f + 0.5f, inputFlapsSourceExpK));
                    break;
                }
            case TAxisSource.inv_unity_axis_exp: {
                    inputFlaps_output = inputFlaps_output * (1.0f - inputFlapsGlobalSmoothFilter) +
                                  inputFlapsGlobalSmoothFilter * (ProcessInputAxisPow(-GInput.GetAxis(inputFlapsSourceUnityAxis) * 0.5f + 0.5f, inputFlapsSourceExpK));
                    break;
                }
            case TAxisSource.mix: {
                    inputFlaps_output = inputFlaps_output * (1.0f - inputFlapsGlobalSmoothFilter) +
                                  inputFlapsGlobalSmoothFilter * (inputFlaps_internal + (GInput.GetAxis(inputFlapsSourceUnityAxis) * 0.5f + 0.5f) - 0.5f);
                    break;
                }
            case TAxisSource.inv_mix: {
                    inputFlaps_output = inputFlaps_output * (1.0f - inputFlapsGlobalSmoothFilter) +
                                  inputFlapsGlobalSmoothFilter * (inputFlaps_internal - GInput.GetAxis(inputFlapsSourceUnityAxis) * 0.5f + 0.5f - 0.5f);
                    break;
                }
            case TAxisSource.mix_exp: {
                    inputFlaps_output = inputFlaps_output * (1.0f - inputFlapsGlobalSmoothFilter) +
                                  inputFlapsGlobalSmoothFilter * (ProcessInputAxisPow(inputFlaps_internal, inputFlapsSourceExpK) +
                                                                           ProcessInputAxisPow(GInput.GetAxis(inputFlapsSourceUnityAxis) * 0.5f + 0.5f, inputFlapsSourceExpK) - 0.5f);
                    break;
                }
            case TAxisSource.inv_mix_exp: {
                    inputFlaps_output = inputFlaps_output * (1.0f - inputFlapsGlobalSmoothFilter) +
                                  inputFlapsGlobalSmoothFilter * (ProcessInputAxisPow(inputFlaps_internal, inputFlapsSourceExpK) +
                                                                           ProcessInputAxisPow(-GInput.GetAxis(inputFlapsSourceUnityAxis) * 0.5f + 0.5f, inputFlapsSourceExpK) - 0.5f);
                    break;
                }
        }
        // Clamped to 0..1.
        inputFlaps_output = ProcessInputAxisClamp(inputFlaps_output, 0.0f, 1.0f);

        // BRAKES
        switch (inputBrakesSource) {
            case TAxisSource.user: {
                    // User mode only clamps an externally written brakes value.
                    inputBrakes_internal = Mathf.Clamp01(inputBrakes_internal);
                    break;
                }
            case TAxisSource.keys:
            case TAxisSource.keys_exp:
            case TAxisSource.mix:
            case TAxisSource.mix_exp:
            case TAxisSource.inv_mix:
            case TAxisSource.inv_mix_exp: {
                    // Brakes are held, not toggled. The value eases toward 1 while the key is held
                    // or airBreakaction is true, and back toward 0 otherwise. airBreakaction is
                    // not cleared here, so while it stays true the brakes stay out.
                    if ((GInput.GetKey(inputBrakesKeyForIncrement)) || (airBreakaction)) {

                        inputBrakes_internal = inputBrakes_internal * (1.0f - inputBrakesKeySmoothFilter) +
                                          inputBrakesKeySmoothFilter * 1.0f;

                        // The sprite on touchairBreak is set on every call in these modes, so the
                        // object must carry a UISprite.
                        touchairBreak.GetComponent<UISprite>().spriteName = "airbrake_on";
                    } else {
                        inputBrakes_internal = inputBrakes_internal * (1.0f - inputBrakesKeySmoothFilter) +
                                              inputBrakesKeySmoothFilter * 0.0f;

                        touchairBreak.GetComponent<UISprite>().spriteName = "airbrake_off";
                    }
                    break;
                }
        }
        switch (inputBrakesSource) {
            case TAxisSource.user: {
                    inputBrakes_output = Mathf.Clamp01(inputBrakes_output);
                    break;
                }
            default: {
                    // For none, the brakes output eases toward 0.
                    inputBrakes_output = inputBrakes_output * (1.0f - inputBrakesGlobalSmoothFilter) + inputBrakesGlobalSmoothFilter * 0.0f;
                    break;
                }
            case TAxisSource.keys: {
                    inputBrakes_output = inputBrakes_output * (1.0f - inputBrakesGlobalSmoothFilter) +
                                  inputBrakesGlobalSmoothFilter * inputBrakes_internal;
                    break;
                }
            case TAxisSource.keys_exp: {
                    // With k = 2 the curve maps a brake value of 0.75 to 0.625 and leaves 0 and 1
                    // unchanged.
                    inputBrakes_output = inputBrakes_output * (1.0f - inputBrakesGlobalSmoothFilter) +
                                  inputBrakesGlobalSmoothFilter * ProcessInputAxisPow(inputBrakes_internal, inputBrakesSourceExpK);
                    break;
                }
            case TAxisSource.unity_axis: {
                    inputBrakes_output = inputBrakes_output * (1.0f - inputBrakesGlobalSmoothFilter) +
                                  inputBrakesGlobalSmoothFilter * (GInput.GetAxis(inputBrakesSourceUnityAxis) * 0.5f + 0.5f);
                    break;
                }
            case TAxisSource.inv_unity_axis: {
                    inputBrakes_output = inputBrakes_output * (1.0f - inputBrakesGlobalSmoothFilter) +
                                  inputBrakesGlobalSmoothFilter * (-GInput.GetAxis(inputBrakesSourceUnityAxis) * 0.5f + 0.5f);
                    break;
                }
            case TAxisSource.unity_axis_exp: {
                    inputBrakes_output = inputBrakes_output * (1.0f - inputBrakesGlobalSmoothFilter) +
                                  inputBrakesGlobalSmoothFilter * (ProcessInputAxisPow(GInput.GetAxis(inputBrakesSourceUnityAxis) * 0.5f + 0.5f, inputBrakesSourceExpK));
                    break;
                }
            case TAxisSource.inv_unity_axis_exp: {
                    inputBrakes_output = inputBrakes_output * (1.0f - inputBrakesGlobalSmoothFilter) +
                                  inputBrakesGlobalSmoothFilter * (ProcessInputAxisPow(-GInput.GetAxis(inputBrakesSourceUnityAxis) * 0.5f + 0.5f, inputBrakesSourceExpK));
                    break;
                }
            case TAxisSource.mix: {
                    // The held-key value plus the remapped axis minus 0.5. Key released with the
                    // axis at 1 targets 0 + 1 - 0.5 = 0.5.
                    inputBrakes_output = inputBrakes_output * (1.0f - inputBrakesGlobalSmoothFilter) +
                                  inputBrakesGlobalSmoothFilter * (inputBrakes_internal + (GInput.GetAxis(inputBrakesSourceUnityAxis) * 0.5f + 0.5f) - 0.5f);
                    break;
                }
            case TAxisSource.inv_mix: {
                    inputBrakes_output = inputBrakes_output * (1.0f - inputBrakesGlobalSmoothFilter) +
                                  inputBrakesGlobalSmoothFilter * (inputBrakes_internal - GInput.GetAxis(inputBrakesSourceUnityAxis) * 0.5f + 0.5f - 0.5f);
                    break;
                }
            case TAxisSource.mix_exp: {
                    inputBrakes_output = inputBrakes_output * (1.0f - inputBrakesGlobalSmoothFilter) +
                                  inputBrakesGlobalSmoothFilter * (ProcessInputAxisPow(inputBrakes_internal, inputBrakesSourceExpK) +
                                                                           ProcessInputAxisPow(GInput.GetAxis(inputBrakesSourceUnityAxis) * 0.5f + 0.5f, inputBrakesSourceExpK) - 0.5f);
                    break;
                }
            case TAxisSource.inv_mix_exp: {
                    inputBrakes_output = inputBrakes_output * (1.0f - inputBrakesGlobalSmoothFilter) +
                                  inputBrakesGlobalSmoothFilter * (ProcessInputAxisPow(inputBrakes_internal, inputBrakesSourceExpK) +
                                                                           ProcessInputAxisPow(-GInput.GetAxis(inputBrakesSourceUnityAxis) * 0.5f + 0.5f, inputBrakesSourceExpK) - 0.5f);
                    break;
                }
        }
        // Clamped to 0..1.
        inputBrakes_output = ProcessInputAxisClamp(inputBrakes_output, 0.0f, 1.0f);

        // TRAILS
        switch (inputTrailsSource) {
            case TAxisSource.user: {
                    // User mode only clamps an externally written trails value.
                    inputTrails_internal = Mathf.Clamp01(inputTrails_internal);
                    break;
                }
            case TAxisSource.keys:
            case TAxisSource.keys_exp:
            case TAxisSource.mix:
            case TAxisSource.mix_exp:
            case TAxisSource.inv_mix:
            case TAxisSource.inv_mix_exp: {
                    // Trails toggle like the gear but only from the trails key, with no latch flag
                    // and no height condition. A held key flips the target each time the value
                    // reaches an end.
                    if (GInput.GetKey(inputTrailsKeyForToggle)) {
                        if (inputTrails_internal > 0.9f) {
                            inputTrails_internal_enabled = false;
                        } else {
                            if (inputTrails_internal < 0.1f) {
                                inputTrails_internal_enabled = true;
                            }
                        }
                    }
                    // The enabled flag starts false, so trails ease toward 0 until the first
                    // toggle.
                    if (inputTrails_internal_enabled) {
                        inputTrails_internal = inputTrails_internal * (1.0f - inputTrailsKeySmoothFilter) +
                                          inputTrailsKeySmoothFilter * 1.0f;
                    } else {
                        inputTrails_internal = inputTrails_internal * (1.0f - inputTrailsKeySmoothFilter) +
                                          inputTrailsKeySmoothFilter * 0.0f;
                    }
                    break;
                }
        }
        switch (inputTrailsSource) {
            case TAxisSource.user: {
                    inputTrails_output = Mathf.Clamp01(inputTrails_output);
                    break;
                }
            default: {
                    // For none, the trails output eases toward 0.
                    inputTrails_output = inputTrails_output * (1.0f - inputTrailsGlobalSmoothFilter) + inputTrailsGlobalSmoothFilter * 0.0f;
                    break;
                }
            case TAxisSource.keys: {
                    // Keys pass the eased toggle value on through the global filter.
                    inputTrails_output = inputTrails_output * (1.0f - inputTrailsGlobalSmoothFilter) +
                                  inputTrailsGlobalSmoothFilter * inputTrails_internal;
                    break;
                }
            case TAxisSource.keys_exp: {
                    inputTrails_output = inputTrails_output * (1.0f - inputTrailsGlobalSmoothFilter) +
                                  inputTrailsGlobalSmoothFilter * ProcessInputAxisPow(inputTrails_internal, inputTrailsSourceExpK);
                    break;
                }
            case TAxisSource.unity_axis: {
                    inputTrails_output = inputTrails_output * (1.0f - inputTrailsGlobalSmoothFilter) +
                                  inputTrailsGlobalSmoothFilter * (GInput.GetAxis(inputTrailsSourceUnityAxis) * 0.5f + 0.5f);
                    break;
                }
            case TAxisSource.inv_unity_axis: {
                    inputTrails_output = inputTrails_output * (1.0f - inputTrailsGlobalSmoothFilter) +
                                  inputTrailsGlobalSmoothFilter * (-GInput.GetAxis(inputTrailsSourceUnityAxis) * 0.5f + 0.5f);
                    break;
                }
            case TAxisSource.unity_axis_exp: {
                    inputTrails_output = inputTrails_output * (1.0f - inputTrailsGlobalSmoothFilter) +
                                  inputTrailsGlobalSmoothFilter * (ProcessInputAxisPow(GInput.GetAxis(inputTrailsSourceUnityAxis) * 0.5f + 0.5f, inputTrailsSourceExpK));
                    break;
                }
            case TAxisSource.inv_unity_axis_exp: {
                    inputTrails_output = inputTrails_output * (1.0f - inputTrailsGlobalSmoothFilter) +
                                  inputTrailsGlobalSmoothFilter * (ProcessInputAxisPow(-GInput.GetAxis(inputTrailsSourceUnityAxis) * 0.5f + 0.5f, inputTrailsSourceExpK));
                    break;
                }
            case TAxisSource.mix: {
                    inputTrails_output = inputTrails_output * (1.0f - inputTrailsGlobalSmoothFilter) +
                                  inputTrailsGlobalSmoothFilter * (inputTrails_internal + (GInput.GetAxis(inputTrailsSourceUnityAxis) * 0.5f + 0.5f) - 0.5f);
                    break;
                }
            case TAxisSource.inv_mix: {
                    inputTrails_output = inputTrails_output * (1.0f - inputTrailsGlobalSmoothFilter) +
                                  inputTrailsGlobalSmoothFilter * (inputTrails_internal - GInput.GetAxis(inputTrailsSourceUnityAxis) * 0.5f + 0.5f - 0.5f);
                    break;
                }
            case TAxisSource.mix_exp: {
                    inputTrails_output = inputTrails_output * (1.0f - inputTrailsGlobalSmoothFilter) +
                                  inputTrailsGlobalSmoothFilter * (ProcessInputAxisPow(inputTrails_internal, inputTrailsSourceExpK) +
                                                                           ProcessInputAxisPow(GInput.GetAxis(inputTrailsSourceUnityAxis) * 0.5f + 0.5f, inputTrailsSourceExpK) - 0.5f);
                    break;
                }
            case TAxisSource.inv_mix_exp: {
                    inputTrails_output = inputTrails_output * (1.0f - inputTrailsGlobalSmoothFilter) +
                                  inputTrailsGlobalSmoothFilter * (ProcessInputAxisPow(inputTrails_internal, inputTrailsSourceExpK) +
                                                                           ProcessInputAxisPow(-GInput.GetAxis(inputTrailsSourceUnityAxis) * 0.5f + 0.5f, inputTrailsSourceExpK) - 0.5f);
                    break;
                }
        }
        // After this clamp every channel output is within 0..1. The one exception is
        // inputThrottle_output, which the multipliers can take below 0 or above 1.
        inputTrails_output = ProcessInputAxisClamp(inputTrails_output, 0.0f, 1.0f);
    }

    /// <summary>
    /// No case names none, so it takes the default branch of each switch that has one. That gives
    /// zero for throttle, afterburner, nitro, reverse, flaps, brakes and trails, the trimmed
    /// neutral for the three surfaces, and 1 for the gear. In user mode ProcessInput only clamps
    /// the channel's fields. The _exp variants add the ProcessInputAxisPow curve, inv_ negates the
    /// axis, and mix adds keys and axis around 0.5.
    /// </summary>
    public enum TAxisSource { user, keys, keys_exp, unity_axis, inv_unity_axis, unity_axis_exp, inv_unity_axis_exp, mix, inv_mix, mix_exp, inv_mix_exp, none }
    public enum TSensivityChannel { elevator, ailerons, rudder }
    public enum TCrashType { none, airplane, helicopter }

    // input: exponential response around the centre of a 0..1 control
    public float ProcessInputAxisPow(float v, float k) {
        // Maps v from 0..1 to d in -1..1, raises |d| to the power k and restores the sign. The
        // curve is therefore symmetric about 0.5 and keeps 0, 0.5 and 1 fixed. With k = 2, v =
        // 0.75 gives d = 0.5, then 0.25, and returns 0.625, while v = 0.25 returns 0.375. k = 1
        // returns v unchanged, and k below 1 enlarges small deflections. Inputs outside 0..1 give
        // |d| above 1, which the power enlarges further.
        float d = 2.0f * v - 1.0f;
        return 0.5f + 0.5f * Mathf.Sign(d) * Mathf.Pow(Mathf.Abs(d), k);
    }

    public float ProcessInputAxisClamp(float v, float min, float max) {
        // A wrapper over Mathf.Clamp used at the end of every channel except the throttle output.
        // Changing it changes the final bounds of all of them at once.
        return Mathf.Clamp(v, min, max);
    }

    // input: the deflection from the centre, scaled by the sensivity
    public float ProcessInputSensivity(float v, TSensivityChannel channel) {
        // Scales the distance from centre by inputSensivity. v = 0.7 gives 0.9 at sensitivity 2
        // and 0.6 at sensitivity 0.5, while 0.5 stays 0.5 at any sensitivity. The result is not
        // clamped here, and the same scaling applies whichever channel is passed.
        return 0.5f + (v - 0.5f) * inputSensivity;
    }

    // throttle
    public TAxisSource inputThrottleSource = TAxisSource.keys;
    /// <summary>
    /// Axis name passed to GInput.GetAxis in the throttle's axis and mix modes.
    /// </summary>
    public string inputThrottleSourceUnityAxis = "Mouse Y";
    /// <summary>
    /// Exponent for the throttle, afterburner, nitro and reverse curves in their _exp modes; all
    /// four share this one value.
    /// </summary>
    public float inputThrottleSourceExpK = 2.0f;
    /// <summary>
    /// The fraction of the gap to the target that inputThrottle_internal closes on each call. At 1
    /// it follows the input at once, and at 0 it never moves.
    /// </summary>
    public float inputThrottleGlobalSmoothFilter = 0.1f;
    /// <summary>
    /// Filter from inputThrottle_internal, or from the reverse or afterburner target, into
    /// inputThrottle_output.
    /// </summary>
    public float inputThrottleKeySmoothFilter = 0.1f;
    /// <summary>
    /// Lever change per call while a step key is held. It is used only in the mix and inv_mix
    /// throttle modes.
    /// </summary>
    public float inputThrottleIncrementDecrementStep = 0.01f;
    public string inputThrottleKeyForIncrement = "page up";
    public string inputThrottleKeyForDecrement = "page down";
    /// <summary>
    /// The preset keys set the lever from 0 to 1 in tenths and are read only in the mix and inv_mix
    /// throttle modes.
    /// </summary>
    public string inputThrottleKeyFor0p = "`";
    public string inputThrottleKeyFor10p = "1";
    public string inputThrottleKeyFor20p = "2";
    public string inputThrottleKeyFor30p = "3";
    public string inputThrottleKeyFor40p = "4";
    public string inputThrottleKeyFor50p = "5";
    public string inputThrottleKeyFor60p = "6";
    public string inputThrottleKeyFor70p = "7";
    public string inputThrottleKeyFor80p = "8";
    public string inputThrottleKeyFor90p = "9";
    public string inputThrottleKeyFor100p = "0";
    public TAxisSource inputThrottleAfterburnerSource = TAxisSource.none;
    public string inputThrottleAfterburnerSourceUnityAxis = "Vertical";
    public string inputThrottleKeyForAfterburner = "left shift";
    /// <summary>
    /// Scales the afterburner target in the throttle output, so with 1.5, full afterburner drives
    /// the output toward 1.5.
    /// </summary>
    public float inputThrottleAfterburnerMultiplier = 1.5f;
    public TAxisSource inputThrottleNitroSource = TAxisSource.none;
    public string inputThrottleNitroSourceUnityAxis = "Vertical";
    public string inputThrottleKeyForNitro = "n";
    /// <summary>
    /// The value kThrottle_ntr_multiplier eases toward while a nitro shot is running.
    /// </summary>
    public float inputThrottleNitroMultiplier = 2.0f;
    /// <summary>
    /// The fraction per call by which kThrottle_ntr_multiplier closes on its target, both while
    /// rising and while returning to 1.
    /// </summary>
    public float inputThrottleNitroFilter = 0.1f;
    /// <summary>
    /// Shot length, counted down in Time.fixedDeltaTime steps by ProcessInput.
    /// </summary>
    public float inputThrottleNitroTime = 3.0f;
    /// <summary>
    /// Shots remaining. Each shot that starts takes one, and at 0 no further shot starts.
    /// </summary>
    public int inputThrottleNitroCount = 3;
    public string inputThrottleNitroSoundGameObjectName = string.Empty;
    public TAxisSource inputThrottleReverseSource = TAxisSource.none;
    public string inputThrottleReverseSourceUnityAxis = "Vertical";
    public string inputThrottleKeyForReverse = "r";
    /// <summary>
    /// Negative, so reverse drives the throttle output below zero; with full reverse the output
    /// heads toward -0.5.
    /// </summary>
    public float inputThrottleReverseMultiplier = -0.5f;
    /// <summary>
    /// Must carry a UISlider whenever the throttle source is keys or keys_exp, because the lever is
    /// read from it on every call.
    /// </summary>
    public GameObject speedVSlider;

    // elevator, ailerons, rudder
    public TAxisSource inputElevatorSource = TAxisSource.keys;
    public string inputElevatorSourceUnityAxis = "Vertical";
    public float inputElevatorSourceExpK = 2.0f;
    /// <summary>
    /// The key filter moves the two-key stick position, and the global filter blends the trimmed,
    /// scaled target into the output. At 0.25 the output covers about 68% of a step change in four
    /// calls.
    /// </summary>
    public float inputElevatorKeySmoothFilter = 0.1f;
    public float inputElevatorGlobalSmoothFilter = 0.25f;
    /// <summary>
    /// Increment pushes the internal position toward 1 and decrement toward 0. With inputTrimKey
    /// held, a press of either one also steps the elevator trim.
    /// </summary>
    public string inputElevatorKeyForIncrement = "down";
    public string inputElevatorKeyForDecrement = "up";
    public TAxisSource inputAileronsSource = TAxisSource.keys;
    public string inputAileronsSourceUnityAxis = "Horizontal";
    public float inputAileronsSourceExpK = 2.0f;
    public float inputAileronsKeySmoothFilter = 0.1f;
    public float inputAileronsGlobalSmoothFilter = 0.25f;
    /// <summary>
    /// These keys drive the ailerons and, with inputTrimKey held, step the aileron trim.
    /// </summary>
    public string inputAileronsKeyForIncrement = "right";
    public string inputAileronsKeyForDecrement = "left";
    public TAxisSource inputRudderSource = TAxisSource.keys;
    public string inputRudderSourceUnityAxis = "Mouse X";
    public float inputRudderSourceExpK = 2.0f;
    public float inputRudderKeySmoothFilter = 0.1f;
    public float inputRudderGlobalSmoothFilter = 0.25f;
    /// <summary>
    /// These keys drive the rudder and, with inputTrimKey held, step the rudder trim.
    /// </summary>
    public string inputRudderKeyForIncrement = "e";
    public string inputRudderKeyForDecrement = "q";

    // trims and sensivity
    public string inputTrimKey = "left alt";
    /// <summary>
    /// Trim moves in steps of this size within inputTrimMin..inputTrimMax. A step that would leave
    /// the range is refused, not clamped.
    /// </summary>
    public float inputTrimStep = 0.05f;
    public float inputTrimMin = -0.25f;
    public float inputTrimMax = 0.25f;
    /// <summary>
    /// Trims are added to the 0..1 surface position before sensitivity, so 0 means no offset.
    /// </summary>
    public float inputElevatorTrim = 0.0f;
    public float inputAileronsTrim = 0.0f;
    public float inputRudderTrim = 0.0f;
    public string inputSensivityKeyForIncrement = "]";
    public string inputSensivityKeyForDecrement = "[";
    /// <summary>
    /// Multiplier on the deflection from centre for all three surfaces, applied through
    /// ProcessInputSensivity.
    /// </summary>
    public float inputSensivity = 1.0f;
    public float inputSensivityStep = 0.25f;
    public float inputSensivityMin = 0.25f;
    public float inputSensivityMax = 2.0f;

    // gears, flaps, brakes, trails
    public TAxisSource inputGearsSource = TAxisSource.keys;
    public string inputGearsSourceUnityAxis = "Vertical";
    public float inputGearsSourceExpK = 2.0f;
    public float inputGearsKeySmoothFilter = 0.1f;
    public float inputGearsGlobalSmoothFilter = 0.25f;
    /// <summary>
    /// Read while held, not just on a press. The toggle acts only when the gear value is near
    /// either end of its travel.
    /// </summary>
    public string inputGearsKeyForToggle = "g";
    public TAxisSource inputFlapsSource = TAxisSource.keys;
    public string inputFlapsSourceUnityAxis = "Vertical";
    public float inputFlapsSourceExpK = 2.0f;
    public float inputFlapsKeySmoothFilter = 0.1f;
    public float inputFlapsGlobalSmoothFilter = 0.25f;
    /// <summary>
    /// Read while held; flapsaction triggers the same toggle.
    /// </summary>
    public string inputFlapsKeyForToggle = "f";
    public TAxisSource inputBrakesSource = TAxisSource.keys;
    public string inputBrakesSourceUnityAxis = "Vertical";
    public float inputBrakesSourceExpK = 2.0f;
    public float inputBrakesKeySmoothFilter = 0.1f;
    public float inputBrakesGlobalSmoothFilter = 0.25f;
    /// <summary>
    /// Held for brakes. Releasing it, with airBreakaction false, lets them ease back to 0.
    /// </summary>
    public string inputBrakesKeyForIncrement = "b";
    public TAxisSource inputTrailsSource = TAxisSource.keys;
    public string inputTrailsSourceUnityAxis = "Vertical";
    public float inputTrailsSourceExpK = 2.0f;
    public float inputTrailsKeySmoothFilter = 0.1f;
    public float inputTrailsGlobalSmoothFilter = 0.25f;
    public string inputTrailsKeyForToggle = "t";

    // HUD buttons and sounds
    public GameObject touchGear;
    public GameObject touchFlaps;
    public GameObject touchairBreak;
    /// <summary>
    /// Each gear toggle plays one of these two clips once, chosen by direction.
    /// </summary>
    public AudioClip soundGearup;
    public AudioClip soundGeardn;
    public AudioClip soundFlaps;

    // input state
    [HideInInspector]
    public float kThrottle_aft, kThrottle_ntr, kThrottle_rev, kThrottle_ntr_time, kThrottle_ntr_multiplier = 1.0f;
    [HideInInspector]
    public float inputThrottle_internal, inputThrottle_internal2, inputThrottle_output;
    [HideInInspector]
    public float inputElevator_internal = 0.5f, inputElevator_output = 0.5f;
    [HideInInspector]
    public float inputAilerons_internal = 0.5f, inputAilerons_output = 0.5f;
    [HideInInspector]
    public float inputRudder_internal = 0.5f, inputRudder_output = 0.5f;
    [HideInInspector]
    public float inputGears_internal, inputGears_output, inputFlaps_internal, inputFlaps_output;
    [HideInInspector]
    public float inputBrakes_internal, inputBrakes_output, inputTrails_internal, inputTrails_output;
    [HideInInspector]
    public bool inputGears_internal_enabled, inputFlaps_internal_enabled, inputTrails_internal_enabled;
    [HideInInspector]
    public bool gearislem, airBreakaction, flapsaction;
    [HideInInspector]
    public AudioSource inputThrottleNitroSoundAudioSource;
    [HideInInspector]
    public Touch touch1;

    // the parts
    [HideInInspector]
    public GSurface[] surfaces = new GSurface[0];
    [HideInInspector]
    public GPivot[] surfacepivots = new GPivot[0];
    [HideInInspector]
    public GDrive[] surfacedrives = new GDrive[0];
    [HideInInspector]
    public GTrail[] surfacetrails = new GTrail[0];
    [HideInInspector]
    public int surfaces_count, surfacepivots_count, surfacedrives_count, surfacetrails_count;
    public LabeledSurfaceDesc[] labeled_surfaces = new LabeledSurfaceDesc[0];
    public LabeledSurfacePivotDesc[] labeled_surfacepivots = new LabeledSurfacePivotDesc[0];
    public LabeledSurfaceDriveDesc[] labeled_surfacedrives = new LabeledSurfaceDriveDesc[0];
    public LabeledSurfaceTrailDesc[] labeled_surfacetrails = new LabeledSurfaceTrailDesc[0];
    public LabeledSurfaceMiscDesc[] labeled_surfacemisc = new LabeledSurfaceMiscDesc[0];
    [HideInInspector]
    public int labeled_surfaces_count, labeled_surfacepivots_count, labeled_surfacedrives_count, labeled_surfacetrails_count;
    [HideInInspector]
    public float body_min_x, body_max_x, body_min_y, body_max_y, body_min_z, body_max_z, body_radius;
    [HideInInspector]
    public Vector3 body_center, center;

    // simulation
    public static GAircraft singleton;
    public float globalSimulationScale = 1.0f;
    public float globalDragMultiplier = 1.0f;
    public float globalLiftMultiplier = 1.0f;
    public bool globalApplyForceVectors = true;
    public float stallAngle = 20.0f;
    public float height = 0.0f;
    public int simulationFirstFrames = 5;
    public bool kineticsFiltersEnabled = true;
    public float kineticsAngularVelocityFilter = 0.5f;
    public float kineticsAngularVelocityLimit = 7.0f;
    public float kineticsGroundEffectProbeMinDistance = 0.0f;
    public int kineticsGroundEffectLayermask = -1;
    public bool isPhysicsPaused, isSimulationPaused;
    [HideInInspector]
    public bool wasPaused, simulationFirstFrames_complete, simulationForcesActive, GAircraftDropPointVelocity;
    [HideInInspector]
    public Vector3 kineticsAngularVelocity_lastValue, speed_lastPosition, rigidbodyVelocity, rigidbodyVelocity_lastValue, neg_windspeed;
    [HideInInspector]
    public float speed, speed_lastTime, kineticsPropwash_internal, airdensity, kdrag, klift, distanceToGround, yPositionOfGround;
    [HideInInspector]
    public float floor_effect_add, floor_effect_ctr, total_effect_add, total_effect_ctr;
    [HideInInspector]
    public float stall, stalled_surfaces, laminar_surfaces, analysis_surfaces, total_surfaces, max_magnitude, max_magnitude_now;

    // crash
    public TCrashType crashType = TCrashType.airplane;
    public float crashAcceleration1Threshold = 10.0f;
    public float crashAcceleration1HoldTime = 0.0f;
    public float crashAcceleration2Threshold = 2.0f;
    public float crashAcceleration2HoldTime = 0.1f;
    public float crashAccelerationFlippedThreshold = 0.2f;
    [HideInInspector]
    public bool isCrashed;
    [HideInInspector]
    public float ignoreCrashUntil, crashAcceleration1HoldTime_count, crashAcceleration2HoldTime_count;

    // vibration
    [HideInInspector]
    public Vector3 vibrationDirection;
    [HideInInspector]
    public float vibrationAmplitude, vibrationAmplitudePeak, vibrationDuration, vibrationFrequency, vibrationTime, vibrationLastTime;

    // trails
    public int surfacetrails_points = 300;
    [HideInInspector]
    public int surfacetrails_interval_count;
    [HideInInspector]
    public Vector3 addTrails_value;
    Transform tmp_transform;
    LineRenderer tmp_lineRenderer;
    Material tmp_lineRenderer_material;
    Vector3 tmp_v, tmp_v1;

    // log a line
    void log(string text) {
        Debug.Log(text);
    }
}
