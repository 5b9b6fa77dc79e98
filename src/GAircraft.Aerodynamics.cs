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

	// lift and drag of one part (a GSurface or a labeled surface), into .drag and .lift: the 2nd pass applies them
	void ProcessLiftnDragOfElement(GSurface gsurf, LabeledSurfaceDesc gsurfdesc)
	{
		if (gsurf != null)
		{
			gsurfdesc = gsurf.desc;
		}
		Transform part = gsurfdesc.gameObject.transform;
		if (GAircraftDropPointVelocity)
		{
			gsurfdesc.lastPosition = part.position;
		}

		// the air flowing over the part, in its own axes
		Vector3 flow = part.InverseTransformDirection(-((part.position - gsurfdesc.lastPosition) / Time.fixedDeltaTime + neg_windspeed));
		gsurfdesc.lastPosition = part.position;
		float e = gsurfdesc.coefficientExponent;

		// drag along each axis, with the flow
		Vector3 drag = new Vector3(
			Mathf.Sign(flow.x) * SurfaceForce(kdrag, (flow.x > 0) ? gsurfdesc.coefficientXDragWhenXPositiveFlow : gsurfdesc.coefficientXDragWhenXNegativeFlow, gsurfdesc.cachedXSurface, flow.x, e),
			Mathf.Sign(flow.y) * SurfaceForce(kdrag, (flow.y > 0) ? gsurfdesc.coefficientYDragWhenYPositiveFlow : gsurfdesc.coefficientYDragWhenYNegativeFlow, gsurfdesc.cachedYSurface, flow.y, e),
			Mathf.Sign(flow.z) * SurfaceForce(kdrag, (flow.z > 0) ? gsurfdesc.coefficientZDragWhenZPositiveFlow : gsurfdesc.coefficientZDragWhenZNegativeFlow, gsurfdesc.cachedZSurface, flow.z, e));

		// lift along each axis, from the flow along the other two
		Vector3 lift = new Vector3(
			SurfaceForce(klift, (flow.y > 0) ? gsurfdesc.coefficientXLiftWhenYPositiveFlow : gsurfdesc.coefficientXLiftWhenYNegativeFlow, gsurfdesc.cachedXSurface, flow.y, e) +
			SurfaceForce(klift, (flow.z > 0) ? gsurfdesc.coefficientXLiftWhenZPositiveFlow : gsurfdesc.coefficientXLiftWhenZNegativeFlow, gsurfdesc.cachedXSurface, flow.z, e),
			SurfaceForce(klift, (flow.x > 0) ? gsurfdesc.coefficientYLiftWhenXPositiveFlow : gsurfdesc.coefficientYLiftWhenXNegativeFlow, gsurfdesc.cachedYSurface, flow.x, e) +
			SurfaceForce(klift, (flow.z > 0) ? gsurfdesc.coefficientYLiftWhenZPositiveFlow : gsurfdesc.coefficientYLiftWhenZNegativeFlow, gsurfdesc.cachedYSurface, flow.z, e),
			SurfaceForce(klift, (flow.x > 0) ? gsurfdesc.coefficientZLiftWhenXPositiveFlow : gsurfdesc.coefficientZLiftWhenXNegativeFlow, gsurfdesc.cachedZSurface, flow.x, e) +
			SurfaceForce(klift, (flow.y > 0) ? gsurfdesc.coefficientZLiftWhenYPositiveFlow : gsurfdesc.coefficientZLiftWhenYNegativeFlow, gsurfdesc.cachedZSurface, flow.y, e));

		// stall: the flow meets the forward axis at a steep angle (no lift then)
		total_surfaces++;
		if (flow.magnitude > 1.0f)
		{
			analysis_surfaces++;
			if (Mathf.Atan2(Mathf.Sqrt(flow.x * flow.x + flow.y * flow.y), Mathf.Abs(flow.z)) * Mathf.Rad2Deg > stallAngle)
			{
				stalled_surfaces++;
				lift = Vector3.zero;
			}
			else
			{
				laminar_surfaces++;
			}
		}

		// ground effect: more lift within the body's size of the ground
		if (distanceToGround < body_radius * 2.0f)
		{
			lift = lift * (2.0f - distanceToGround / (body_radius * 2.0f));
		}

		gsurfdesc.drag = part.TransformDirection(drag);
		gsurfdesc.lift = part.TransformDirection(lift);
		max_magnitude_now = Mathf.Max(max_magnitude_now, (drag + lift).magnitude);
		if (gsurf != null)
		{
			gsurf.drag = gsurfdesc.drag;
			gsurf.lift = gsurfdesc.lift;
		}
	}

	// k x coefficient x area x |v|^exponent
	float SurfaceForce(float k, float coefficient, float area, float v, float exponent)
	{
		return k * coefficient * area * Mathf.Pow(Mathf.Abs(v), exponent);
	}

	// kinetics: start the filters from the rigidbody
	void StartKinetics()
	{
		kineticsAngularVelocity_lastValue = rigidbody.angularVelocity;
		speed_lastPosition = transform.position;
		rigidbodyVelocity_lastValue = rigidbody.velocity;
	}

	// kinetics: measure the speed, apply the filtered angular velocity (from ProcessLiftnDrag_in_update)
	void ProcessKinetics()
	{
		// a step missed (a pause): the last positions are stale, measure as the first steps do
		if (Time.time > speed_lastTime + Time.fixedDeltaTime * 1.5f) GAircraftDropPointVelocity = true;
		speed_lastTime = Time.time;
		if (GAircraftDropPointVelocity)
		{
			kineticsAngularVelocity_lastValue = rigidbody.angularVelocity;
		}
		else
		{
			speed = (transform.position - speed_lastPosition).magnitude / Time.fixedDeltaTime;
		}
		speed_lastPosition = transform.position;

		if (kineticsFiltersEnabled)
		{
			rigidbody.angularVelocity = kineticsAngularVelocity_lastValue;
		}
	}
}
