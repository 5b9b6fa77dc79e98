using UnityEngine;
using com.cytanor.InputManager;

public partial class GAircraft : MonoBehaviour {
    private void ProcessInput() {
        //crash =============================
        if (isCrashed) {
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
            inputElevatorTrim += inputTrimStep;
        }
        if (GInput.GetKey(inputTrimKey) && GInput.GetKeyDown(inputElevatorKeyForDecrement) && (inputElevatorTrim - inputTrimStep >= inputTrimMin)) {
            inputElevatorTrim -= inputTrimStep;
        }

        // manual ailerons trim input
        if (GInput.GetKey(inputTrimKey) && GInput.GetKeyDown(inputAileronsKeyForIncrement) && (inputAileronsTrim + inputTrimStep <= inputTrimMax)) {
            inputAileronsTrim += inputTrimStep;
        }
        if (GInput.GetKey(inputTrimKey) && GInput.GetKeyDown(inputAileronsKeyForDecrement) && (inputAileronsTrim - inputTrimStep >= inputTrimMin)) {
            inputAileronsTrim -= inputTrimStep;
        }

        // manual rudder trim input
        if (GInput.GetKey(inputTrimKey) && GInput.GetKeyDown(inputRudderKeyForIncrement) && (inputRudderTrim + inputTrimStep <= inputTrimMax)) {
            inputRudderTrim += inputTrimStep;
        }
        if (GInput.GetKey(inputTrimKey) && GInput.GetKeyDown(inputRudderKeyForDecrement) && (inputRudderTrim - inputTrimStep >= inputTrimMin)) {
            inputRudderTrim -= inputTrimStep;
        }

        //------------------------------------------------------------------------------------------
        // manual sensivity input
        if (GInput.GetKeyDown(inputSensivityKeyForDecrement) && (inputSensivity - inputSensivityStep >= inputSensivityMin)) {
            inputSensivity -= inputSensivityStep;
        }
        if (GInput.GetKeyDown(inputSensivityKeyForIncrement) && (inputSensivity + inputSensivityStep <= inputSensivityMax)) {
            inputSensivity += inputSensivityStep;
        }

        //------------------------------------------------------------------------------------------
        // THROTTLE AFT
        switch (inputThrottleAfterburnerSource) {
            case TAxisSource.user: {
                    kThrottle_aft = Mathf.Clamp01(kThrottle_aft);
                    break;
                }
            default: {
                    kThrottle_aft = 0.0f;
                    break;
                }
            case TAxisSource.keys:
            case TAxisSource.keys_exp: {
                    kThrottle_aft = (GInput.GetKey(inputThrottleKeyForAfterburner)) ? (1.0f) : (0.0f);
                    break;
                }
            case TAxisSource.unity_axis: {
                    kThrottle_aft = (GInput.GetAxis(inputThrottleAfterburnerSourceUnityAxis) * 0.5f + 0.5f);
                    break;
                }
            case TAxisSource.inv_unity_axis: {
                    kThrottle_aft = (-GInput.GetAxis(inputThrottleAfterburnerSourceUnityAxis) * 0.5f + 0.5f);
                    break;
                }
            case TAxisSource.unity_axis_exp: {
                    kThrottle_aft = ProcessInputAxisPow((GInput.GetAxis(inputThrottleAfterburnerSourceUnityAxis) * 0.5f + 0.5f), inputThrottleSourceExpK);
                    break;
                }
            case TAxisSource.inv_unity_axis_exp: {
                    kThrottle_aft = ProcessInputAxisPow((-GInput.GetAxis(inputThrottleAfterburnerSourceUnityAxis) * 0.5f + 0.5f), inputThrottleSourceExpK);
                    break;
                }
            case TAxisSource.mix: {
                    kThrottle_aft = ((GInput.GetKey(inputThrottleKeyForAfterburner)) ? (1.0f) : (0.0f)) +
                                    GInput.GetAxis(inputThrottleAfterburnerSourceUnityAxis)*0.5f + 0.5f - 0.5f;
                    break;
                }
            case TAxisSource.inv_mix: {
                    kThrottle_aft = ((GInput.GetKey(inputThrottleKeyForAfterburner)) ? (1.0f) : (0.0f)) -
                                    GInput.GetAxis(inputThrottleAfterburnerSourceUnityAxis) * 0.5f + 0.5f - 0.5f;
                    break;
                }
            case TAxisSource.mix_exp: {
                    kThrottle_aft = ((GInput.GetKey(inputThrottleKeyForAfterburner)) ? (1.0f) : (0.0f)) +
                                    ProcessInputAxisPow((GInput.GetAxis(inputThrottleAfterburnerSourceUnityAxis) * 0.5f + 0.5f), inputThrottleSourceExpK) - 0.5f;
                    break;
                }
            case TAxisSource.inv_mix_exp: {
                    kThrottle_aft = ((GInput.GetKey(inputThrottleKeyForAfterburner)) ? (1.0f) : (0.0f)) +
                                    ProcessInputAxisPow((-GInput.GetAxis(inputThrottleAfterburnerSourceUnityAxis) * 0.5f + 0.5f), inputThrottleSourceExpK) - 0.5f;
                    break;
                }
        }
        kThrottle_aft = ProcessInputAxisClamp(kThrottle_aft, 0.0f, 1.0f);

        // NITRO THROTTLE
        switch (inputThrottleNitroSource) {
            case TAxisSource.user: {
                    kThrottle_ntr = Mathf.Clamp01(kThrottle_ntr);
                    break;
                }
            default: {
                    kThrottle_ntr = 0.0f;
                    break;
                }
            case TAxisSource.keys:
            case TAxisSource.keys_exp: {
                    kThrottle_ntr = (GInput.GetKey(inputThrottleKeyForNitro)) ? (1.0f) : (0.0f);
                    break;
                }
            case TAxisSource.unity_axis: {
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
        kThrottle_ntr = ProcessInputAxisClamp(kThrottle_ntr, 0.0f, 1.0f);

        // THROTTLE REVERSE
        switch (inputThrottleReverseSource) {
            case TAxisSource.user: {
                    kThrottle_rev = Mathf.Clamp01(kThrottle_rev);
                    break;
                }
            default: {
                    kThrottle_rev = 0.0f;
                    break;
                }
            case TAxisSource.keys:
            case TAxisSource.keys_exp: {
                    kThrottle_rev = (GInput.GetKey(inputThrottleKeyForReverse)) ? (1.0f) : (0.0f);
                    break;
                }
            case TAxisSource.unity_axis: {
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
        kThrottle_rev = ProcessInputAxisClamp(kThrottle_rev, 0.0f, 1.0f);

        // THROTTLE UP DOWN KEYS
        switch (inputThrottleSource) {
            case TAxisSource.user: {
                    inputThrottle_internal2 = Mathf.Clamp01(inputThrottle_internal2);
                    break;
                }
            case TAxisSource.keys:
            case TAxisSource.keys_exp:
                {
                    inputThrottle_internal2 = speedVSlider.GetComponent<UISlider>().value;
                    break;
                }
            case TAxisSource.mix:
            case TAxisSource.inv_mix: {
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
                    inputThrottle_internal = Mathf.Clamp01(inputThrottle_internal);
                    break;
                }
            default: {
                    inputThrottle_internal = inputThrottle_internal * (1.0f - inputThrottleGlobalSmoothFilter) + inputThrottleGlobalSmoothFilter * 0.0f;
                    break;
                }
            case TAxisSource.keys:
            case TAxisSource.keys_exp: {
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
                                          inputThrottleGlobalSmoothFilter * (inputThrottle_internal2 + (GInput.GetAxis(inputThrottleSourceUnityAxis)*1.0f + 0.5f) - 0.5f);
                    break;
                }
            case TAxisSource.inv_mix: {
                    inputThrottle_internal = inputThrottle_internal * (1.0f - inputThrottleGlobalSmoothFilter) +
                                          inputThrottleGlobalSmoothFilter * (inputThrottle_internal2 + (-GInput.GetAxis(inputThrottleSourceUnityAxis)*1.0f + 0.5f) -0.5f);
                    break;
                }
            case TAxisSource.mix_exp: {
                    inputThrottle_internal = inputThrottle_internal * (1.0f - inputThrottleGlobalSmoothFilter) +
                                          inputThrottleGlobalSmoothFilter * (inputThrottle_internal2 + (ProcessInputAxisPow((GInput.GetAxis(inputThrottleSourceUnityAxis)*1.0f + 0.5f), inputThrottleSourceExpK)) - 0.5f);
                    break;
                }
            case TAxisSource.inv_mix_exp: {
                    inputThrottle_internal = inputThrottle_internal * (1.0f - inputThrottleGlobalSmoothFilter) +
                                          inputThrottleGlobalSmoothFilter * (inputThrottle_internal2 + (ProcessInputAxisPow((-GInput.GetAxis(inputThrottleSourceUnityAxis) * 1.0f + 0.5f), inputThrottleSourceExpK)) - 0.5f);
                    break;
                }
        }
        inputThrottle_internal = ProcessInputAxisClamp(inputThrottle_internal, 0.0f, 1.0f);

        // THROTTLE OUTPUT
        if (inputThrottleSource != TAxisSource.user && inputThrottleAfterburnerSource != TAxisSource.user) {
            if (kThrottle_rev > 0) {
                inputThrottle_output = inputThrottle_output * (1.0f - inputThrottleKeySmoothFilter) +
                                 kThrottle_rev*inputThrottleReverseMultiplier * inputThrottleKeySmoothFilter;

            } else if (kThrottle_aft > 0) {
                inputThrottle_output = inputThrottle_output * (1.0f - inputThrottleKeySmoothFilter) +
                                 kThrottle_aft*inputThrottleAfterburnerMultiplier * inputThrottleKeySmoothFilter;

            } else {
                inputThrottle_output = inputThrottle_output * (1.0f - inputThrottleKeySmoothFilter) +
                                 inputThrottle_internal * inputThrottleKeySmoothFilter;

            }
        }
        // THROTTLE NITRO
        if (kThrottle_ntr_time > 0) {
            kThrottle_ntr_time -= Time.fixedDeltaTime;
            kThrottle_ntr_multiplier = kThrottle_ntr_multiplier * (1.0f - inputThrottleNitroFilter) +
                                       inputThrottleNitroMultiplier * inputThrottleNitroFilter;
        } else {
            if (kThrottle_ntr_multiplier > 1.01f) {
                kThrottle_ntr_multiplier = kThrottle_ntr_multiplier * (1.0f - inputThrottleNitroFilter) +
                                                                1.0f * inputThrottleNitroFilter;
                if (kThrottle_ntr_multiplier <= 1.01f) {
                    kThrottle_ntr_multiplier = 1.0f;
                }
            } else {
                if (kThrottle_ntr > 0.25f && inputThrottleNitroCount > 0) {
                    kThrottle_ntr_time = inputThrottleNitroTime;
                    inputThrottleNitroCount--;
                }
            }
        }

        // ELEVATOR
        switch (inputElevatorSource) {
            case TAxisSource.user: {
                    inputElevator_internal = Mathf.Clamp01(inputElevator_internal);
                    break;
                }
            case TAxisSource.keys:
            case TAxisSource.keys_exp:
            case TAxisSource.mix:
            case TAxisSource.mix_exp:
            case TAxisSource.inv_mix:
            case TAxisSource.inv_mix_exp: {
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
        switch (inputElevatorSource) {
            case TAxisSource.user: {
                    inputElevator_output = Mathf.Clamp01(inputElevator_output);
                    break;
                }
            default: {
                    inputElevator_output = inputElevator_output * (1.0f - inputElevatorGlobalSmoothFilter) +
                                     inputElevatorGlobalSmoothFilter * ProcessInputSensivity(inputElevatorTrim + 0.5f, TSensivityChannel.elevator);
                    break;
                }
            case TAxisSource.keys: {
                    inputElevator_output = inputElevator_output * (1.0f - inputElevatorGlobalSmoothFilter) +
                                  inputElevatorGlobalSmoothFilter * ProcessInputSensivity(inputElevatorTrim + inputElevator_internal, TSensivityChannel.elevator);
                    break;
                }
            case TAxisSource.keys_exp: {
                    inputElevator_output = inputElevator_output * (1.0f - inputElevatorGlobalSmoothFilter) +
                                  inputElevatorGlobalSmoothFilter * ProcessInputSensivity(inputElevatorTrim + ProcessInputAxisPow(inputElevator_internal, inputElevatorSourceExpK), TSensivityChannel.elevator);
                    break;
                }
            case TAxisSource.unity_axis: {
                    inputElevator_output = inputElevator_output * (1.0f - inputElevatorGlobalSmoothFilter) +
                                  inputElevatorGlobalSmoothFilter * ProcessInputSensivity(
                                                                           inputElevatorTrim + (GInput.GetAxis(inputElevatorSourceUnityAxis) * 0.5f + 0.5f), TSensivityChannel.elevator);
                    break;
                }
            case TAxisSource.inv_unity_axis: {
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
                    inputElevator_output = inputElevator_output * (1.0f - inputElevatorGlobalSmoothFilter) +
                                  inputElevatorGlobalSmoothFilter * (ProcessInputSensivity(inputElevatorTrim + inputElevator_internal, TSensivityChannel.elevator) +
                                  ProcessInputSensivity(inputElevatorTrim + ProcessInputAxisPow(GInput.GetAxis(inputElevatorSourceUnityAxis) * 0.5f + 0.5f, inputElevatorSourceExpK), TSensivityChannel.elevator) - 0.5f);
                    break;
                }
            case TAxisSource.inv_mix_exp: {
                    inputElevator_output = inputElevator_output * (1.0f - inputElevatorGlobalSmoothFilter) +
                                  inputElevatorGlobalSmoothFilter * (ProcessInputSensivity(inputElevatorTrim + inputElevator_internal, TSensivityChannel.elevator) +
                                  ProcessInputSensivity(inputElevatorTrim + ProcessInputAxisPow(-GInput.GetAxis(inputElevatorSourceUnityAxis) * 0.5f + 0.5f, inputElevatorSourceExpK), TSensivityChannel.elevator) - 0.5f);
                    break;
                }
        }
        inputElevator_output = ProcessInputAxisClamp(inputElevator_output, 0.0f, 1.0f);

        // AILERONS
        switch (inputAileronsSource) {
            case TAxisSource.user: {
                    inputAilerons_internal = Mathf.Clamp01(inputAilerons_internal);
                    break;
                }
            case TAxisSource.keys:
            case TAxisSource.keys_exp:
            case TAxisSource.mix:
            case TAxisSource.mix_exp:
            case TAxisSource.inv_mix:
            case TAxisSource.inv_mix_exp: {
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
        switch (inputAileronsSource) {
            case TAxisSource.user: {
                    inputAilerons_output = Mathf.Clamp01(inputAilerons_output);
                    break;
                }
            default: {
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
        inputAilerons_output = ProcessInputAxisClamp(inputAilerons_output, 0.0f, 1.0f);

        // RUDDER
        switch (inputRudderSource) {
            case TAxisSource.user: {
                    inputRudder_internal = Mathf.Clamp01(inputRudder_internal);
                    break;
                }
            case TAxisSource.keys:
            case TAxisSource.keys_exp:
            case TAxisSource.mix:
            case TAxisSource.mix_exp:
            case TAxisSource.inv_mix:
            case TAxisSource.inv_mix_exp: {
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
        switch (inputRudderSource) {
            case TAxisSource.user: {
                    inputRudder_output = Mathf.Clamp01(inputRudder_output);
                    break;
                }
            default: {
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
        inputRudder_output = ProcessInputAxisClamp(inputRudder_output, 0.0f, 1.0f);

        // GEARS
        switch (inputGearsSource) {
            case TAxisSource.user: {
                    inputGears_internal = Mathf.Clamp01(inputGears_internal);
                    break;
                }
            case TAxisSource.keys:
            case TAxisSource.keys_exp:
            case TAxisSource.mix:
            case TAxisSource.mix_exp:
            case TAxisSource.inv_mix:
            case TAxisSource.inv_mix_exp: {
                    if ((GInput.GetKey(inputGearsKeyForToggle)) || (gearislem)) {
                        if (transform.position.y > 10f) {
                            gearislem = false;
                            if ((inputGears_internal > 0.9f)) {
                                inputGears_internal_enabled = false;
                                audio.PlayOneShot(soundGearup, soundGearup.length);
                            } else {
                                if ((inputGears_internal < 0.1f)) {
                                    inputGears_internal_enabled = true;
                                    audio.PlayOneShot(soundGeardn, soundGeardn.length);
                                }
                            }
                        }
                    }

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
        switch (inputGearsSource) {
            case TAxisSource.user: {
                    inputGears_output = Mathf.Clamp01(inputGears_output);
                    break;
                }
            default: {
                    inputGears_output = inputGears_output * (1.0f - inputGearsGlobalSmoothFilter) + inputGearsGlobalSmoothFilter * 1.0f;
                    break;
                }
            case TAxisSource.keys: {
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
        inputGears_output = ProcessInputAxisClamp(inputGears_output, 0.0f, 1.0f);

        // FLAPS
        switch (inputFlapsSource) {
            case TAxisSource.user: {
                    inputFlaps_internal = Mathf.Clamp01(inputFlaps_internal);
                    break;
                }
            case TAxisSource.keys:
            case TAxisSource.keys_exp:
            case TAxisSource.mix:
            case TAxisSource.mix_exp:
            case TAxisSource.inv_mix:
            case TAxisSource.inv_mix_exp: {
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
                    inputFlaps_output = inputFlaps_output * (1.0f - inputFlapsGlobalSmoothFilter) + inputFlapsGlobalSmoothFilter * 0.0f;
                    break;
                }
            case TAxisSource.keys: {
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
        inputFlaps_output = ProcessInputAxisClamp(inputFlaps_output, 0.0f, 1.0f);

        // BRAKES
        switch (inputBrakesSource) {
            case TAxisSource.user: {
                    inputBrakes_internal = Mathf.Clamp01(inputBrakes_internal);
                    break;
                }
            case TAxisSource.keys:
            case TAxisSource.keys_exp:
            case TAxisSource.mix:
            case TAxisSource.mix_exp:
            case TAxisSource.inv_mix:
            case TAxisSource.inv_mix_exp: {
                    if ((GInput.GetKey(inputBrakesKeyForIncrement)) || (airBreakaction)) {

                        inputBrakes_internal = inputBrakes_internal * (1.0f - inputBrakesKeySmoothFilter) +
                                          inputBrakesKeySmoothFilter * 1.0f;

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
                    inputBrakes_output = inputBrakes_output * (1.0f - inputBrakesGlobalSmoothFilter) + inputBrakesGlobalSmoothFilter * 0.0f;
                    break;
                }
            case TAxisSource.keys: {
                    inputBrakes_output = inputBrakes_output * (1.0f - inputBrakesGlobalSmoothFilter) +
                                  inputBrakesGlobalSmoothFilter * inputBrakes_internal;
                    break;
                }
            case TAxisSource.keys_exp: {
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
        inputBrakes_output = ProcessInputAxisClamp(inputBrakes_output, 0.0f, 1.0f);

        // TRAILS
        switch (inputTrailsSource) {
            case TAxisSource.user: {
                    inputTrails_internal = Mathf.Clamp01(inputTrails_internal);
                    break;
                }
            case TAxisSource.keys:
            case TAxisSource.keys_exp:
            case TAxisSource.mix:
            case TAxisSource.mix_exp:
            case TAxisSource.inv_mix:
            case TAxisSource.inv_mix_exp: {
                    if (GInput.GetKey(inputTrailsKeyForToggle)) {
                        if (inputTrails_internal > 0.9f) {
                            inputTrails_internal_enabled = false;
                        } else {
                            if (inputTrails_internal < 0.1f) {
                                inputTrails_internal_enabled = true;
                            }
                        }
                    }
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
                    inputTrails_output = inputTrails_output * (1.0f - inputTrailsGlobalSmoothFilter) + inputTrailsGlobalSmoothFilter * 0.0f;
                    break;
                }
            case TAxisSource.keys: {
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
        inputTrails_output = ProcessInputAxisClamp(inputTrails_output, 0.0f, 1.0f);
    }

}
