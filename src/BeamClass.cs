/*
 * Keeps a static registry of breakable beam objects built at runtime. Each beam is a GameObject
 * with a mesh, Rigidbody, BoxCollider and optional strut end pieces. Factory methods add beams to
 * allBeams through AddBeam, and Remove takes them out and destroys them. A beam can be cut into
 * two shorter beams that PreCut builds in advance as inactive objects and Cut later activates. It
 * can also be replaced by a bent, two-bone skinned beam joined by a spring hinge. Static helpers
 * act on every registered beam: precutting around bombs, swapping materials, freezing physics,
 * checking sleep state, finding the combined center, and picking a beam with a ray to place or
 * move a bomb.
 */
using UnityEngine;
using System.Collections.Generic;

//*****************************************************************************
public class BeamClass : MonoBehaviour
{
	//*****************************************************************************
	public static List<BeamClass> allBeams = new List<BeamClass>();
	
	/// <summary>
	/// Makes AddBeam register only once, since both the factory methods and Start call it for the
	/// same object.
	/// </summary>
	private bool isAdded = false;
	public BEAM_TYPE type;
	public float width;
	/// <summary>
	/// startLength and endLength are coordinates along the beam's own axis, and the physical length
	/// is their difference. Pieces from a cut keep the parent's coordinate range, so the mesh
	/// builders see continuous values.
	/// </summary>
	public float startLength;
	public float endLength;
	/// <summary>
	/// Set to the list count at registration and not updated when earlier beams are removed.
	/// </summary>
	public int index = 0;
	public BombClass bomb = null;
	public GameObject startStrut;
	public GameObject endStrut;
	
	/// <summary>
	/// Pieces prepared by PreCut. Cut activates them and returns them.
	/// </summary>
	private BeamClass startBeam;
	private BeamClass endBeam;
	
	//*****************************************************************************
	//*****************************************************************************
	public void Start()
	{
		// Beams made by the factory methods are already registered, so here AddBeam only registers
		// beams that were not.
		AddBeam();
	}

	//*****************************************************************************
	void AddBeam()
	{
		if (isAdded)
			return;
		index = allBeams.Count;
		allBeams.Add(this);
			
		isAdded = true;
	}
	
	//*****************************************************************************
	public void Remove()
	{
		// Linear search that removes the first matching entry. Destroy runs at the end of the
		// frame, so fields stay readable for the rest of the current call, and child objects such
		// as struts go with the GameObject.
		for (int i = 0; i < allBeams.Count; i++)
		{
			if (allBeams[i] == this)
			{
				allBeams.RemoveAt(i);
				break;
			}
		}
		
		Destroy(gameObject);
	}

	//*****************************************************************************
	//Setup
	//*****************************************************************************
	private static float GetMass(BEAM_TYPE type, float length, float width, int strutCount)
	{
		// Body mass is density[type] × length × width², plus, per strut, density[2] × width³ ×
		// 0.5. Example: length 2, width 0.1 and two struts give 0.02·density[type] +
		// 0.001·density[2].
		float mass = CONST.beamDensity[((int)type)] * length * width * width;
		mass += strutCount * CONST.beamDensity[2] * width * width * width * 0.5f;
		return mass;	
	}

	/// <summary>
	/// Used both for straight beams and for each bone of a bent beam, so all beam bodies share the
	/// same drag, interpolation and continuous collision settings.
	/// </summary>
	private static void SetupBeamRigidbody(Rigidbody beamRigidbody, float mass, Vector3 velocity, Vector3 angularVelocity)
	{
		beamRigidbody.mass = mass;
		beamRigidbody.velocity = velocity;
		beamRigidbody.angularVelocity = angularVelocity;

		beamRigidbody.drag = 0.5f;
		beamRigidbody.angularDrag = 0.5f;
		beamRigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		beamRigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
	}	

	/// <summary>
	/// Returns null when the span endLength − startLength is below the minimum length. In that case
	/// it destroys the struts passed in, so callers that instantiated them need not clean up, but
	/// they must handle null. The beam lies along local Y, centered on its origin.
	/// </summary>
	private static BeamClass CreateBeam(float startLength, float endLength, float width, BEAM_TYPE type,	Vector3 position, Vector3 rotation, 
		Vector3 velocity, Vector3 angularVelocity,
		Transform parent, GameObject startStrut, GameObject endStrut,
		float bombPosition, int bombRotation)
	{
		float beamLength = endLength - startLength;
		if (beamLength < CONST.minBeamLength)
		{
			Destroy(startStrut);
			Destroy(endStrut);
			return null;
		}
		
		GameObject newBeamObject = new GameObject();
		BeamClass beamClass = newBeamObject.AddComponent<BeamClass>();
		beamClass.type = type;
		beamClass.width = width;
		beamClass.startLength = startLength;
		beamClass.endLength = endLength;
		
		MeshFilter meshFilter = newBeamObject.AddComponent<MeshFilter>();
		// Only WOOD, STEEL and UNBREAKABLE get a mesh, and UNBREAKABLE reuses the wood mesh.
		switch (type)
		{
		case BEAM_TYPE.WOOD:
			meshFilter.mesh = CreateBeamClass.WoodMesh(beamClass.startLength, beamClass.endLength, beamClass.width);
			break;
		case BEAM_TYPE.STEEL:
			meshFilter.mesh = CreateBeamClass.SteelMesh(beamClass.startLength, beamClass.endLength, beamClass.width);
			break;
		case BEAM_TYPE.UNBREAKABLE:
			meshFilter.mesh = CreateBeamClass.WoodMesh(beamClass.startLength, beamClass.endLength, beamClass.width);
			break;
		}
		
		// The count is read before AddBeam, so the name's number matches the index this beam will
		// get.
		newBeamObject.name = "Beam_" + allBeams.Count.ToString("00");
		newBeamObject.transform.position = position;
		newBeamObject.transform.eulerAngles = rotation;
		newBeamObject.transform.parent = parent;
		
		// Each non-null strut adds one strut term to the mass.
		float mass = GetMass(beamClass.type, beamLength, beamClass.width, (startStrut ? 1 : 0) + (endStrut ? 1 : 0));
		Rigidbody beamRigidbody = newBeamObject.AddComponent<Rigidbody>();
		SetupBeamRigidbody(beamRigidbody, mass, velocity, angularVelocity);

		BoxCollider boxCollider = newBeamObject.AddComponent<BoxCollider>();
		// The collider's Y size is the beam length, matching the local-Y layout of the mesh and
		// the struts.
		boxCollider.size = new Vector3(beamClass.width, beamLength, beamClass.width);
		boxCollider.material = LevelGame.GetPhysicMaterial((int)beamClass.type);
				
		Renderer renderer = newBeamObject.AddComponent<MeshRenderer>();
		renderer.material = LevelGame.GetMaterial((int)beamClass.type);

		beamClass.startStrut = startStrut;
		if (startStrut)
		{
			startStrut.transform.parent = newBeamObject.transform;
			// The strut sits just past the beam's start. Example: length 2 and width 0.1 give y =
			// −1.05. The 180° rotation turns the strut to face outward at that end.
			startStrut.transform.localPosition = new Vector3(0, -beamLength*0.5f - 0.5f*beamClass.width, 0);
			startStrut.transform.localEulerAngles = new Vector3(0, -180, 180);
			startStrut.transform.localScale = new Vector3(beamClass.width, beamClass.width, beamClass.width);
		}
		beamClass.endStrut = endStrut;
		if (endStrut)
		{
			endStrut.transform.parent = newBeamObject.transform;
			endStrut.transform.localPosition = new Vector3(0, beamLength*0.5f + 0.5f*beamClass.width, 0);
			endStrut.transform.localEulerAngles = new Vector3(0, 0, 0);
			endStrut.transform.localScale = new Vector3(beamClass.width, beamClass.width, beamClass.width);
		}
		
		beamClass.AddBeam();
		return beamClass;
	}

	/// <summary>
	/// Parameter-driven entry point that starts at zero velocity. Struts come from the first
	/// LevelGame found in the scene, so one must exist when isStrut is set.
	/// </summary>
	public static BeamClass CreateBeam(BeamParameter parameters, Transform parent)
	{
		GameObject newStartStrut = null;
		GameObject newEndStrut = null;
		
		if (parameters.isStrut)
		{
			LevelGame level = GameObject.FindObjectOfType<LevelGame>();
			newStartStrut = (GameObject)Instantiate(level.triangleEndPrefab);
			newEndStrut = (GameObject)Instantiate(level.triangleEndPrefab);
		}

		// Random.value is in [0,1]. It shifts both coordinates equally, so the length is unchanged
		// while the range given to the mesh builders moves. Example: length 3 and r 0.4 give
		// 0.4..3.4.
		float r = Random.value;
		return CreateBeam(0.0f + r, parameters.length + r, parameters.width, parameters.type, parameters.position, parameters.rotation, Vector3.zero, Vector3.zero, parent, newStartStrut, newEndStrut, 0, 0);
	}

	//*****************************************************************************
	// 1/2 Cut
	//*****************************************************************************
	static BeamClass CreateBeam(bool isStart, float lengthBeam, BeamClass parentBeam)
	{
		Vector3 position = parentBeam.transform.position;
		// The piece's center moves from the parent's center by half the removed length. Example: a
		// parent spanning 0..4 with lengthBeam 1 and isStart gives endLength 1 and a shift of 1.5
		// toward the start, so the piece covers the parent's first unit.
		Vector3 shift = (parentBeam.transform.up*0.5f*(parentBeam.endLength - parentBeam.startLength - lengthBeam));
		float startLength = parentBeam.startLength;
		float endLength = parentBeam.endLength;
		if (isStart)
		{
			endLength = startLength + lengthBeam;
			position = position - shift;
		}
		else
		{
			startLength = endLength - lengthBeam;
			position = position + shift;
		}
		
		// Only the piece that contains an end gets a cloned strut for that end. The parent's own
		// struts are left in place.
		GameObject newStartStrut = (isStart && parentBeam.startStrut != null ? (GameObject)Instantiate(parentBeam.startStrut) : null);
		
		return CreateBeam(startLength, endLength, parentBeam.width, parentBeam.type,	position, parentBeam.transform.eulerAngles, parentBeam.rigidbody.velocity, parentBeam.rigidbody.angularVelocity,
			parentBeam.transform.parent, newStartStrut, (!isStart && parentBeam.endStrut != null ? (GameObject)Instantiate(parentBeam.endStrut) : null), 0, 0);
	}

	/// <summary>
	/// Recomputes placement when a precut piece is activated, because the parent may have moved
	/// since PreCut. The offset is the parent's mid-coordinate minus the piece's mid-coordinate.
	/// Example: parent 0..4 (mid 2) and piece 0..1 (mid 0.5) give a shift of 1.5 toward the start.
	/// </summary>
	private void SetupPositionAndPhysic(BeamClass parentBeam)
	{
		transform.position = parentBeam.transform.position - parentBeam.transform.up*0.5f*(parentBeam.endLength + parentBeam.startLength - (endLength + startLength));
		transform.rotation = parentBeam.transform.rotation;

		rigidbody.velocity = parentBeam.rigidbody.velocity;
		rigidbody.angularVelocity = parentBeam.rigidbody.angularVelocity;
	}

	//*****************************************************************************
	// Bend
	//*****************************************************************************
	static BeamClass CreateBendBeam(float bendPosition,	int bendRotation, BeamClass parentBeam)
	{
		GameObject newBeamObject = new GameObject();
		BeamClass newBeamClass = newBeamObject.AddComponent<BeamClass>();
		newBeamClass.type = parentBeam.type;
		newBeamClass.width = parentBeam.width;
		newBeamClass.startLength = parentBeam.startLength;
		newBeamClass.endLength = parentBeam.endLength;
		float beamLength = newBeamClass.endLength - newBeamClass.startLength;
		
		newBeamObject.name = "Beam_" + allBeams.Count.ToString("00");
		newBeamObject.transform.position = parentBeam.transform.position;
		newBeamObject.transform.rotation = parentBeam.transform.rotation;
		newBeamObject.transform.parent = parentBeam.transform.parent;
		
		SkinnedMeshRenderer renderer = newBeamObject.AddComponent<SkinnedMeshRenderer>();
		renderer.material = LevelGame.GetMaterial((int)newBeamClass.type);
		renderer.updateWhenOffscreen = true;
		
		// bone 1 - start
		float startLength = beamLength*0.5f + bendPosition;
		// The start bone covers beamLength/2 + bendPosition, centered at bendPosition/2 −
		// beamLength/4. Example: length 4 and bend 0.5 give length 2.5 centered at −0.75, which
		// spans −2..0.5.
		GameObject startBone = new GameObject("Start Bone");
		startBone.transform.position = newBeamObject.transform.position;
		startBone.transform.rotation = newBeamObject.transform.rotation;
		startBone.transform.parent = newBeamObject.transform;
		Vector3 shift = startBone.transform.localPosition;
		shift.y = bendPosition*0.5f - beamLength*0.25f;
		startBone.transform.localPosition = shift;
		
		BoxCollider startBoxCollider = startBone.AddComponent<BoxCollider>();
		startBoxCollider.size = new Vector3(newBeamClass.width, startLength, newBeamClass.width);
		startBoxCollider.material = LevelGame.GetPhysicMaterial((int)newBeamClass.type);
		
		SetupBeamRigidbody(startBone.AddComponent<Rigidbody>(), GetMass(newBeamClass.type, startLength, newBeamClass.width, parentBeam.startStrut ? 1 : 0), parentBeam.rigidbody.velocity, parentBeam.rigidbody.angularVelocity);

		// bone 2 - end
		float endLength = beamLength*0.5f - bendPosition;
		// The end bone covers beamLength/2 − bendPosition, centered at bendPosition/2 +
		// beamLength/4. With the same example this is length 1.5 centered at 1.25, spanning
		// 0.5..2.
		GameObject endBone = new GameObject("End Bone");
		endBone.transform.position = newBeamObject.transform.position;
		endBone.transform.rotation = newBeamObject.transform.rotation;
		endBone.transform.parent = newBeamObject.transform;
		shift = endBone.transform.localPosition;
		shift.y = bendPosition*0.5f + beamLength*0.25f;
		endBone.transform.localPosition = shift;

		BoxCollider endBoxCollider = endBone.AddComponent<BoxCollider>();
		endBoxCollider.size = new Vector3(newBeamClass.width, endLength, newBeamClass.width);
		endBoxCollider.material = LevelGame.GetPhysicMaterial((int)newBeamClass.type);
		
		Rigidbody endBoneRigidbody = endBone.AddComponent<Rigidbody>();
		SetupBeamRigidbody(endBoneRigidbody, GetMass(newBeamClass.type, endLength, newBeamClass.width, parentBeam.endStrut ? 1 : 0), parentBeam.rigidbody.velocity, parentBeam.rigidbody.angularVelocity);
		
		HingeJoint hingeJoint = startBone.AddComponent<HingeJoint>();
		hingeJoint.connectedBody = endBoneRigidbody;
		// The hinge sits at the bend end of the start bone, moved to the chosen face by half the
		// width. Its axis is perpendicular to both the beam and that face direction, so the stiff
		// spring folds the beam toward the negated bend angle.
		hingeJoint.anchor = CONST.bombRotationPosition[bendRotation]*newBeamClass.width*0.5f + new Vector3(0, startLength*0.5f, 0);
		hingeJoint.axis = Vector3.Cross(Vector3.up, CONST.bombRotationPosition[bendRotation]);
		hingeJoint.useSpring = true;
		JointSpring js = hingeJoint.spring;
		js.spring = 100000f;
		js.targetPosition = -CONST.bendAngle;
		hingeJoint.spring = js;
				
		// create bind poses
		Matrix4x4[] bindPoses = new Matrix4x4[2];
		// Bind poses are taken while the bones are still at their rest positions. Each pose maps
		// root space into the bone's space, so the mesh is undeformed until the hinge turns.
		bindPoses[0] = startBone.transform.worldToLocalMatrix * newBeamObject.transform.localToWorldMatrix;
		bindPoses[1] = endBone.transform.worldToLocalMatrix * newBeamObject.transform.localToWorldMatrix;
		
		// create mesh
		renderer.sharedMesh = CreateBeamClass.SteelBendMesh(newBeamClass.startLength, newBeamClass.endLength, bendPosition, newBeamClass.width);
		// The SkinnedMeshRenderer also serves as this beam's renderer for the material, bounds and
		// hiding helpers.
		renderer.sharedMesh.bindposes = bindPoses;
		// assign bones to renderer
		renderer.bones = new Transform[] {startBone.transform, endBone.transform};
		
		// The struts are moved onto the bones rather than cloned, so Bend's later Remove of the
		// parent does not destroy them.
		newBeamClass.startStrut = parentBeam.startStrut;
		if (newBeamClass.startStrut)
		{
			newBeamClass.startStrut.transform.parent = startBone.transform;
			newBeamClass.startStrut.transform.localPosition = new Vector3(0, -startLength*0.5f - 0.5f*newBeamClass.width, 0);
			newBeamClass.startStrut.transform.localEulerAngles = new Vector3(0, -180, 180);
			newBeamClass.startStrut.transform.localScale = new Vector3(newBeamClass.width, newBeamClass.width, newBeamClass.width);
		}
		newBeamClass.endStrut = parentBeam.endStrut;
		if (newBeamClass.endStrut)
		{
			newBeamClass.endStrut.transform.parent = endBone.transform;
			newBeamClass.endStrut.transform.localPosition = new Vector3(0, endLength*0.5f + 0.5f*newBeamClass.width, 0);
			newBeamClass.endStrut.transform.localEulerAngles = new Vector3(0, 0, 0);
			newBeamClass.endStrut.transform.localScale = new Vector3(newBeamClass.width, newBeamClass.width, newBeamClass.width);
		}
		
		// Registered last, after all components and bones exist.
		newBeamClass.AddBeam();
		return newBeamClass;
	}
	
	//*****************************************************************************
	//Cut
	//*****************************************************************************
	public static void PreCutAll()
	{
		// Walks backward from the original count. Entries that PreCut appends land past the
		// current index and are never visited. Only beams whose bomb type can cut the beam type
		// are precut.
		for (int i = allBeams.Count - 1; i >= 0;  i--)
		{
			BeamClass beam = allBeams[i];
			if (beam.bomb != null && BombClass.CanCutBeam(beam.bomb.type, beam.type))
			{
				// The gap is the minimum beam length on each side of the bomb.
				beam.PreCut(beam.bomb.GetPosition(), CONST.minBeamLength);
			}
		}
	}
	
	/// <summary>
	/// Piece lengths are half the length ± position, minus d. Example: length 4, position 0.5 and d
	/// 0.1 give a start piece of 2.4 and an end piece of 1.4, leaving a 0.2 gap. A piece shorter
	/// than the minimum comes back null.
	/// </summary>
	private void PreCut(float position, float d)
	{
		startBeam = CreateBeam(true, ((endLength - startLength)*0.5f) + position - d, this);
		if (startBeam != null)
		{
			// The first result only confirms the piece can exist. It is removed and destroyed,
			// then rebuilt and deactivated. The rebuilt piece stays in allBeams while inactive.
			startBeam.Remove();	
			startBeam = CreateBeam(true, ((endLength - startLength)*0.5f) + position - d, this);
			startBeam.gameObject.SetActive(false);	
		}
		
		endBeam = CreateBeam(false, ((endLength - startLength)*0.5f) - position - d, this);
		if (endBeam != null)
		{
			endBeam.Remove();	
			endBeam = CreateBeam(false, ((endLength - startLength)*0.5f) - position - d, this);
			endBeam.gameObject.SetActive(false);	
		}
	}
	
	/// <summary>
	/// With isExplosion false, the pieces are built now with no gap. With it true, the code expects
	/// PreCutAll to have already built pieces with a gap of the minimum length on each side.
	/// </summary>
	public BeamClass[] Cut(float position, bool isExplosion)
	{
		float d = 0;
		if (isExplosion)
		{
			d = CONST.minBeamLength;
		}
		
		if (!isExplosion)	// already precut
		{
			PreCut(position, d);
		}
		
		// If the beam's own bomb lies within d + 1.5 × minimum length of the cut, the bomb
		// explodes and the pieces are returned still inactive, and this beam is not removed.
		if (bomb && bomb.transform.parent == this.transform && Mathf.Abs(bomb.GetPosition() - position) < d + CONST.minBeamLength*1.5f)
		{
			bomb.Explode();
			return new BeamClass[] {startBeam, endBeam};		
		}
		
		if (startBeam)
		{
			startBeam.SetupPositionAndPhysic(this);
			startBeam.gameObject.SetActive(true);
		}
		if (endBeam)
		{
			endBeam.SetupPositionAndPhysic(this);
			endBeam.gameObject.SetActive(true);
		}
		// The pieces are activated before this beam is removed. Its fields stay readable below,
		// because destruction is deferred.
		Remove();
	
		if (!CONST.NO_WOOD_BURN && type == BEAM_TYPE.WOOD)
		{
			if (startBeam)
			{
				GameObject fire = (CONST.NO_FIRE ? null : Prefabs.CreateFire());
				if (fire)
				{
					fire.transform.parent = startBeam.transform;
					fire.transform.localRotation = Quaternion.identity;
					// The cut end of the start piece lies at half its length, (L/2 + position −
					// d)/2, which is L/4 + (position − d)/2 in its local space.
					fire.transform.localPosition = new Vector3(0, ((endLength - startLength)*0.25f) + (position - d)*0.5f, 0);
				}
				
				GameObject burn1 = Prefabs.CreateBurn();
				burn1.transform.parent = startBeam.transform;
				burn1.transform.localEulerAngles = Vector3.zero;
				burn1.transform.localPosition = new Vector3(0, ((endLength - startLength)*0.25f) + (position - d)*0.5f, 0);
				// Scaled slightly larger than the beam's width so the burn mark wraps the beam's
				// surface.
				burn1.transform.localScale = new Vector3(width + 0.01f, width + 0.01f, width + 0.01f);
			}
			
			if (endBeam)
			{
				GameObject fire = (CONST.NO_FIRE ? null : Prefabs.CreateFire());
				if (fire)
				{
				fire.transform.parent = endBeam.transform;
				fire.transform.localRotation = Quaternion.identity;
				// The cut end of the end piece lies at minus half its length, which is −L/4 +
				// (position + d)/2. Burn2 is turned 180° so it faces down that end.
				fire.transform.localPosition = new Vector3(0, -((endLength - startLength)*0.25f) + (position + d)*0.5f, 0);
				}
				
				GameObject burn2 = Prefabs.CreateBurn();
				burn2.transform.parent = endBeam.transform;
				burn2.transform.localEulerAngles = new Vector3(180, 0, 0);
				burn2.transform.localPosition = new Vector3(0, -((endLength - startLength)*0.25f) + (position + d)*0.5f, 0);
				burn2.transform.localScale = new Vector3(width + 0.01f, width + 0.01f, width + 0.01f);
			}
		}
		
		return new BeamClass[] {startBeam, endBeam};		
	}

	/// <summary>
	/// Manual cut: the pieces meet with no gap.
	/// </summary>
	public BeamClass[] Cut(float position)
	{
		return this.Cut(position, false);
	}

	/// <summary>
	/// The bent beam is built first so it can take over this beam's struts before Remove destroys
	/// the original.
	/// </summary>
	public BeamClass Bend(float bendPosition, int bendRotation)
	{
		BeamClass beamClass = CreateBendBeam(bendPosition, bendRotation, this);
		Remove();
		
		return beamClass;
	}
	
	//*****************************************************************************
	// Set bomb
	//*****************************************************************************
	//1 2
	//4 3
	public Vector2 GetBombPositionAndRotation(Vector3 point)
	{
		// calculate beam point
		Vector3 localPoint = transform.worldToLocalMatrix.MultiplyPoint3x4(point);
		// The bomb stays at least 1.5 × minimum length from each end. Example: length 4 and
		// minimum 0.1 clamp local y to ±1.85.
		float len = (endLength - startLength)*0.5f - CONST.minBeamLength*1.5f;
		float cuttedLocalPointY = Mathf.Clamp(localPoint.y, -len, len);

		// calculate min distance
		int minDistIndex;
		// The two diagonals split the cross-section into quadrants: +x gives 1, +z gives 2, −x
		// gives 3 and −z gives 4. The face index is returned as the Vector2's y.
		float d = localPoint.x + localPoint.z;
		float du = localPoint.x - localPoint.z;
		if (d > 0)
		{
			if (du > 0)
			{
				minDistIndex = 1; 
			}
			else
			{
				minDistIndex = 2; 
			}
		}
		else
		{
			if (du > 0)
			{
				minDistIndex = 4; 
			}
			else
			{
				minDistIndex = 3; 
			}
		}
		return new Vector2(cuttedLocalPointY, minDistIndex);
	}
	
	public bool CanSetBombInPosition(Vector3 point)
	{
		Vector2 posRot = GetBombPositionAndRotation(point);
		Vector3 offset = new Vector3(0, posRot.x, 0);
		// Places the bomb center against the chosen face, half the beam's width plus half the
		// bomb's width out from the axis.
		offset += CONST.bombRotationPosition[((int)posRot.y)]*(width + BombClass.WIDTH)*0.5f;

		// The bomb center and two points 0.11 away along the beam's axis are each tested with a
		// 0.018 sphere against layer mask 1. Any overlap blocks placement.
		return !Physics.CheckSphere(transform.TransformPoint(offset - new Vector3(0, 0.11f, 0)), 0.018f, 1) && 
			!Physics.CheckSphere(transform.TransformPoint(offset + new Vector3(0, 0.11f, 0)), 0.018f, 1) && 
			!Physics.CheckSphere(transform.TransformPoint(offset), 0.018f, 1);
	}
	
	/// <summary>
	/// Unbreakable beams and beams already holding a bomb, other than visibleBeam, get transparent
	/// materials. Their children, except the bomb, get transparent material 3.
	/// </summary>
	public static void HideUnsuitable(BeamClass visibleBeam)
	{
		foreach(BeamClass beam in allBeams)
		{
			if (beam.type == BEAM_TYPE.UNBREAKABLE || beam.bomb != null)
			{
				if (beam != visibleBeam)
				{
					beam.renderer.sharedMaterial = LevelGame.GetTransparentMaterial((int)beam.type);
					foreach (Transform child in beam.transform)
					{
						if (child.GetComponent<BombClass>() == null)
						{
							child.renderer.sharedMaterial = LevelGame.GetTransparentMaterial(3);
						}					
					}
				}					
			}
		}	
	}
	
	public static void UnhideAll()
	{
		foreach(BeamClass beam in allBeams)
		{
			// Restores the opaque material on every beam and on every child that has a renderer
			// and is not a bomb.
			beam.renderer.sharedMaterial = LevelGame.GetMaterial((int)beam.type);	

			foreach (Transform child in beam.transform)
			{
				if (child.GetComponent<BombClass>() == null && child.renderer != null)
				{
					child.renderer.sharedMaterial = LevelGame.GetMaterial(3);
				}					
			}
		}
	}

	//*****************************************************************************
	// Freeze
	//*****************************************************************************
	private static void SetRigidbodyState(Rigidbody rb, bool canUpdate)
	{
		// Freezing makes a body kinematic. Unfreezing acts only on kinematic bodies and puts them
		// to sleep right away, so they stay still until something wakes them.
		if (!canUpdate)
		{
			if (!rb.isKinematic)
			{
				rb.isKinematic = true;
			}
		}
		else if (rb.isKinematic)
		{
			rb.isKinematic = false;
			rb.Sleep();
		}
	}

	private static void SetRigidbodyStateAll(bool value)
	{
		foreach(BeamClass beam in allBeams)
		{
			// Straight beams carry their own Rigidbody. Bent beams carry theirs on their direct
			// child bones.
			Rigidbody rb = beam.rigidbody;
			if (rb != null)
			{
				SetRigidbodyState(rb, value);
			}
			else
			{
				foreach (Transform child in beam.transform)
				{
					rb = child.rigidbody;
					if (rb != null)
					{
						SetRigidbodyState(rb, value);
					}				
				}				
			}
		}
	}

	public static void FreezeAll()
	{
		SetRigidbodyStateAll(false);
	}
	
	public static void UnfreezeAll()
	{
		SetRigidbodyStateAll(true);
	}
	
	public bool IsSleeping()
	{
		// An asleep root body is enough. Otherwise every child body must be asleep and at least
		// one must exist. A beam with an awake root and no child bodies returns false.
		if (rigidbody != null && rigidbody.IsSleeping())
		{
			return true;
		}
		
		bool isSleeping = false;
		foreach (Transform child in transform)
		{
			if (child.rigidbody != null)
			{
				if (!child.rigidbody.IsSleeping())
				{
					return false;
				}
				isSleeping = true;
			}			
		}

		return isSleeping;
	}
	
	public static bool IsAllSleeping()
	{
		// An empty registry counts as asleep.
		foreach(BeamClass beam in allBeams)
		{
			if (!beam.IsSleeping())
				return false;
		}		
		
		return true;
	}
	
	//*****************************************************************************
	// Center
	//*****************************************************************************
	public static Vector3 GetCenter()
	{
		// Starts from the first beam's renderer bounds and grows the world-space min and max over
		// all beams. An empty list gives the origin.
		Bounds totalBounds = allBeams.Count > 0 ? allBeams[0].renderer.bounds : new Bounds(Vector3.zero, Vector3.zero);		
		foreach(BeamClass beam in allBeams)
		{
			Bounds beamBounds = beam.renderer.bounds;
			totalBounds.min = new Vector3(Mathf.Min(totalBounds.min.x, beamBounds.min.x), 
				Mathf.Min(totalBounds.min.y, beamBounds.min.y), 
				Mathf.Min(totalBounds.min.z, beamBounds.min.z)
				);

			totalBounds.max = new Vector3(Mathf.Max(totalBounds.max.x, beamBounds.max.x),
				Mathf.Max(totalBounds.max.y, beamBounds.max.y),
				Mathf.Max(totalBounds.max.z, beamBounds.max.z)
				);
		}		
		return totalBounds.center;	
	}
	
	//*****************************************************************************
	public static BeamClass GetBeam(Ray ray)
	{
		// Hits at 100 or farther are ignored. Bent beams keep their colliders on bones that have
		// no BeamClass, so they are never picked.
		float minDistance = 100;
		Vector3 point = Vector3.zero;
		BeamClass minBeam = null;
		
		RaycastHit[] hits = Physics.RaycastAll(ray);
		foreach (RaycastHit hit in hits)
		{
			BeamClass beamClass = hit.collider.GetComponent<BeamClass>();
			if (beamClass != null)
			{
				// Relies on the enum order: only types ordered before UNBREAKABLE can be picked.
				if (beamClass.type < BEAM_TYPE.UNBREAKABLE)
				{
					if (hit.distance < minDistance)
					{
						minDistance = hit.distance;
						minBeam = beamClass;
						point = hit.point;
					}
				}
			}
		}
		
		if (minBeam != null)
		{
			// The nearest beam is returned even when the bomb cannot be placed there. In that case
			// the bomb is neither created nor moved.
			if (minBeam.CanSetBombInPosition(point))	// only if a bomb can be placed here
			{
				if (minBeam.bomb == null)
				{
					minBeam.bomb = BombClass.Create();
					if (minBeam.bomb != null)
					{
						minBeam.bomb.AttachToBeam(minBeam, point);	
					}
				}
				else
				{
					minBeam.bomb.SetPosition(point);				
				}
			}
			return minBeam;
		}	
		
		return null;
	}
	
	/// <summary>
	/// Same picking and bomb side effects, but returns the beam's transform.
	/// </summary>
	public static Transform GetBeam(Ray ray, Transform currentTarget)
	{
		BeamClass beamClass = GetBeam(ray);
		return beamClass != null ? beamClass.transform : null;
	}
}
