using UnityEngine;
using com.cytanor.InputManager;

public partial class GAircraft : MonoBehaviour {

	void ProcessLiftnDragOfElement2ndPass(GSurface gsurf,LabeledSurfaceDesc gsurfdesc)
	{
		// HACK! Turn off physics by pressing Z key
		if (simulationForcesActive&&globalApplyForceVectors&&!GInput.GetKey(KeyCode.Z))
		{
	        if (gsurf!=null)
			{
	            if (simulationForcesActive) rigidbody.AddForceAtPosition((gsurf.drag + gsurf.lift)*globalSimulationScale, gsurf.transform.position);
			}
	        else if (gsurfdesc!=null)
			{
                if (simulationForcesActive) rigidbody.AddForceAtPosition((gsurfdesc.drag + gsurfdesc.lift)* globalSimulationScale, gsurfdesc.gameObject.transform.position);
			}
			else return;
		}
	}

	
	void ProcessLiftnDrag_in_update()
	{
		// **** Add some kinetics filtering ***********
		if (kineticsFiltersEnabled)
		{
			// Update Angular velocity with angular velocity filter
			kineticsAngularVelocity_lastValue.x = kineticsAngularVelocity_lastValue.x*(1-kineticsAngularVelocityFilter) + rigidbody.angularVelocity.x*kineticsAngularVelocityFilter;
			kineticsAngularVelocity_lastValue.y = kineticsAngularVelocity_lastValue.y*(1-kineticsAngularVelocityFilter) + rigidbody.angularVelocity.y*kineticsAngularVelocityFilter;
			kineticsAngularVelocity_lastValue.z = kineticsAngularVelocity_lastValue.z*(1-kineticsAngularVelocityFilter) + rigidbody.angularVelocity.z*kineticsAngularVelocityFilter;
			
			// Limit angular velocity magnitude
			if (kineticsAngularVelocity_lastValue.magnitude>kineticsAngularVelocityLimit) kineticsAngularVelocity_lastValue = kineticsAngularVelocity_lastValue*(kineticsAngularVelocityLimit/kineticsAngularVelocity_lastValue.magnitude);
		}

	}


	void ProcessLiftnDrag() {
		// Calculate local wind speed and use it to produce lift and drag forces
	    neg_windspeed = -GWindBasic.windAt(gameObject.transform.position) - vibrationGet();
		airdensity = 1.196f*Mathf.Pow(0.00055f, (gameObject.transform.position.y+height)/60000f);
		kdrag = airdensity*0.5f*globalDragMultiplier;
		klift = airdensity*0.5f*globalLiftMultiplier;
		
		// ****** Calculate true distance to ground ***********************
		Vector3 position_probe_world = gameObject.transform.TransformPoint(center);
		Vector3 vector_to_ground = Vector3.down;
		RaycastHit rhit;
		if (Physics.Raycast(position_probe_world+vector_to_ground*kineticsGroundEffectProbeMinDistance, vector_to_ground, out rhit, 1000000000f, kineticsGroundEffectLayermask))
		{
			distanceToGround = rhit.distance;
			yPositionOfGround = rhit.point.y;
		}
		else distanceToGround = 1000000000f;

		// If the simulation velocity is being changed by non-physical manner, this needs to be enabled
		if (GAircraftDropPointVelocity) speed_lastPosition = this.gameObject.transform.position;
		
		// Reset side effect variables
		floor_effect_add = 0; 				floor_effect_ctr = 0;
		total_effect_add = 0; 				total_effect_ctr = 0;

		stalled_surfaces = 0; 				laminar_surfaces = 0;
		analysis_surfaces = 0; 				total_surfaces = 0;
		
		// ************* 1st pass for each element
		for (int i=0; i<surfaces_count;i++)
		{
			ProcessLiftnDragOfElement(surfaces[i], null);
		}
		for (int i=0; i<labeled_surfaces_count;i++)
		{
			ProcessLiftnDragOfElement(null, labeled_surfaces[i]);
		}
		
		// ************* 2nd pass for each element -- used if an 1st pass variable/function use is required
		for (int i=0; i<surfaces_count;i++)
		{
			ProcessLiftnDragOfElement2ndPass(surfaces[i], null);
		}
		for (int i=0; i<labeled_surfaces_count;i++)
		{
			ProcessLiftnDragOfElement2ndPass(null, labeled_surfaces[i]);
		}
		
		if (analysis_surfaces>0)
			stall = stalled_surfaces/analysis_surfaces;
		else stall = 0;
			
		max_magnitude = max_magnitude*0.999f + max_magnitude_now*0.001f;
		if (max_magnitude<0.1f) max_magnitude = 0.1f;
		
	}
}
