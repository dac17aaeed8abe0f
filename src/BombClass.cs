using UnityEngine;
using System;
using System.Collections.Generic;
//Мой класс взрывчатки
public class BombClass : MonoBehaviour
{
	public static float WIDTH = 0.08f; //толщина сектора взрывчатки
	private bool _isAdded = false;
	public static List<BombClass> allBombs = new List<BombClass>();
	//Список взрывчаток
	public BOMB_TYPE type = BOMB_TYPE.NONE;

	public static Action<BOMB_TYPE, int> setCountCallBack;
	private static int[] _bombCount = new int[(int)BOMB_TYPE.TOTAL];
	private static bool[] _presentBomb = new bool[(int)BOMB_TYPE.TOTAL]; //false - нет такого типа взрывчатки совсем
	private static int _cutCount = 0; //количество перерезанных при взрыве балок (для статистики)
	private static int _bendCount = 0; //количество согнутых балок (для статистики)
	public GameObject _fx; //эффекты
	public Sound _sound;
	public float delay = 0.5f; //задержка старта взрыва в секундах, установка сверху
	private float _delay = 0f; //задержка старта взрыва в секундах, счетчик
	private static bool _isStartedExplosion = false;
	
	//Параметры месторасположения
	private float _position; //продольное положение взрывчатки
	private int _rotation; //угловое положение
	private int _beamIndex; //для RestoreAll
	//Ссылка на балку
	public BeamClass _beam;
	private static BOMB_TYPE _previousType = BOMB_TYPE.NONE;
	
	public static void Setup(int greenCount, int redCount, int yellowCount) { //initialization for game screen
		SetCount(BOMB_TYPE.NORMAL, greenCount); //green
		_presentBomb[0] = greenCount > 0;
		SetCount(BOMB_TYPE.DOUBLE, redCount); //red
		_presentBomb[1] = redCount > 0;
		SetCount(BOMB_TYPE.VACUUM, yellowCount); //fire
		_presentBomb[2] = yellowCount > 0;
		//Set start selected bomb type
		for (int i = 0; i < (int)BOMB_TYPE.TOTAL; i++) {
			if (_presentBomb[i]) {
				SetNextType(i);
				break;
			}
		}
	}
	
	private static void SetCount (BOMB_TYPE type, int value) {
		_bombCount[(int)type] = value;
		if (setCountCallBack != null) {
			setCountCallBack(type, value);
		}
	}
	private static void IncCount (BOMB_TYPE type) {
		SetCount(type, _bombCount[(int)type] + 1);
	}
	private static void DecCount (BOMB_TYPE type) {
		SetCount(type, _bombCount[(int)type] - 1);
	}
	
	public static int GetCount (BOMB_TYPE type) {
		// NONE and TOTAL are not real slots, so they read as zero stock.
		if (type <= BOMB_TYPE.NONE || type >= BOMB_TYPE.TOTAL) return 0;
		return _bombCount[(int)type];
	}
	public static bool IsPresent (BOMB_TYPE type) {
		return _presentBomb[(int)type];
	}
	
	//used for the statistic
	public static int[] GetCutBendCount () {
		return new int[] {
			_cutCount, _bendCount
		};
	}



	private static void AddBomb(BombClass bomb) //регистрация нового элемента
	{
		if (bomb._isAdded) return;
		
		allBombs.Add(bomb); //добавление элемента в список
		bomb._isAdded = true;
	}


	public void OnDestroy()
	{
		for (int i = 0; i < allBombs.Count; i++) //удаление элемента из списка
		{
			if (allBombs[i] == this) {
				allBombs.RemoveAt(i);
				IncCount(this.type);
				break;
			}
		}
	}


	public static void RemoveAll() //удаление всех взрывчаток
	{
		foreach(var b in allBombs)
		{
			if(b != null)
			{
				if(b._beam != null) {
					b._beam.bomb = null;
				}
				GameObject.Destroy(b.gameObject);
				// Destroy is deferred and the list is cleared below first, so OnDestroy then finds
				// nothing and does not return the same bomb to stock a second time.
				IncCount(b.type);
			}
		}
		
		allBombs.Clear();
		
		_isStartedExplosion = false;
		for (int i = 0; i < (int)BOMB_TYPE.TOTAL; i++) {
			if (_presentBomb[i]) {
				SetNextType(i);
				break;
			}
		}
	}


	public static void StartExplosion() //взрыв взрывчаток
	{
		_isStartedExplosion = true;
		for (int i = 0; i < allBombs.Count; i++)
		{
			BombClass b = allBombs[i];
			// Bombs go off in list order, one step apart: the third bomb (i = 2) waits
			// minBombDelay + 2 * bombDelayStep.
			b._delay = b.delay = CONST.minBombDelay + CONST.bombDelayStep * i;
			if (CONST.ENABLE_EXPLODE_FX) {
				GameObject.Destroy(b._fx);
				b._fx = LevelGame.CreateBombFx(b.type);
				// The effect and sound are made now but stay off until Explode; StopExplosion then
				// removes only the effects of bombs that never went off.
				b._fx.particleEmitter.enabled = false;
				b._fx.transform.position = b.transform.position;
			}

			b._sound = Sound.Explode(b.transform.position, b.type);
			if (b._sound) b._sound.gameObject.SetActive(false);
		}
		// Statistics count only the latest explosion.
		_cutCount = 0;
		_bendCount = 0;
	}

	public static void StopExplosion() //остановка взрыва взрывчаток
	{
		_isStartedExplosion = false;
		foreach (var b in allBombs)
		{
			if (b._fx && b._fx.particleEmitter.enabled == false) {
				GameObject.Destroy(b._fx);
			}
		}
	}

	public static bool CanCutBeam(BOMB_TYPE bombType, BEAM_TYPE beamType)
	{
		// The beam type's numeric value must not exceed the bomb's breakForce.
		return (int)beamType <= CONST.BOMB_PARAMETERS[(int)bombType].breakForce;
	}

	static bool CanBendBeam(BOMB_TYPE bombType, BEAM_TYPE beamType)
	{
		return bombType == BOMB_TYPE.DOUBLE && beamType == BEAM_TYPE.STEEL;
	}

	void ApplyExplosion(Rigidbody rigidbody, Boolean isPartOfCut = false) //добавление взрывного импульса балке
	{
		if(rigidbody == null) return;
		
		Vector3 explodePosition = transform.position;
		
		Vector3 closestPoint = rigidbody.ClosestPointOnBounds (explodePosition);
		float distance = (closestPoint - explodePosition).magnitude;

		// Every body is woken, even one out of range of the blast.
		rigidbody.WakeUp();
		if (distance > CONST.BOMB_PARAMETERS[(int)type].explosionRadius) return;
		
		// Push falls off linearly from pushForce at the bomb to zero at explosionRadius; at half
		// the radius it is half of pushForce.
		float value = CONST.BOMB_PARAMETERS[(int)type].pushForce * (CONST.BOMB_PARAMETERS[(int)type].explosionRadius - distance) / (CONST.BOMB_PARAMETERS[(int)type].explosionRadius);
		// Capped at maxAcceleration times mass, so light joints and heavy beams get at most the
		// same acceleration.
		value = Mathf.Clamp(value, -CONST.maxAcceleration * rigidbody.mass, CONST.maxAcceleration * rigidbody.mass);

		//normal is vector from bomb to closest point if not part of cut, 
		//or normal to the cuting profile if part of cut
		Vector3 normal;
		if (isPartOfCut) {
			normal = transform.forward;
		}
		else {
			normal = (closestPoint - explodePosition).normalized;
		}

		Vector3 force = normal * value;

		rigidbody.AddForceAtPosition(force, closestPoint);
	}

	public void Explode() //взрыв взрывчатки
	{
		//Find the parent beam before unparenting to set camera later
		BeamClass parentBeam = null;
		if (transform.parent) {
			parentBeam = transform.parent.gameObject.GetComponent<BeamClass>();
		}

		// Going inactive stops Update, so Explode runs once per bomb; IsUnexplodedBombs also
		// counts only active bombs.
		gameObject.SetActive(false);
		transform.parent = null;
		
		if (_fx) {
			_fx.particleEmitter.enabled = true;
			//Camera shaking
			InGameCamera.Shake();
		}
		if (_sound) _sound.gameObject.SetActive(true);

		//detect if the bomb should cut the beam
		BeamClass[] beams = null;
		bool cutted = false;
		if (parentBeam && CanCutBeam(type, parentBeam.type))
		{
			_cutCount++;
			beams = parentBeam.Cut(parentBeam.bomb._position, true);
			cutted = true;
		}
		//check if bomb can bend the beam
		BeamClass bendedBeam = null;
		if (parentBeam && CanBendBeam(type, parentBeam.type))
		{
			_bendCount++;
			bendedBeam = parentBeam.Bend(_position, _rotation);
		}

		//Explode all beams
		foreach(var b in BeamClass.allBeams)
		{
			//recheck - maybe this beam was destroyed when cut occured
			bool isPartOfCut = cutted && (b == beams[0] || b == beams[1]);
			ApplyExplosion(b.rigidbody, isPartOfCut);
			//Do not apply play effects when bending
			//Better to apply force to all beams and mesh joints separately to give a beautiful physics,
			//because A bent beam is much more likely to be destroyed by several explosions but without the separate joints' explosion force
			if (b != bendedBeam) {
				foreach(Transform joint in b.transform) {
					ApplyExplosion(joint.rigidbody);
				}
			}
		}
	}

	public void Update()
	{
		if (_isStartedExplosion)
		{
			_delay -= Time.deltaTime;
			if (_delay <= 0)
			{
				Explode();
			}
		}
	}

	public static void RestoreAll() //«оживление» всех взрывчаток
	{
		foreach (var b in allBombs)
		{
			// Relies on _beamIndex still matching the beam's place in BeamClass.allBeams.
			BeamClass beam = BeamClass.allBeams[b._beamIndex];
			b._beam = beam;
			b._beam.bomb = b;
			b.SetTransform();
			
			b.gameObject.SetActive(true);
			b.enabled = true;
		}

		_isStartedExplosion = false;
	}

	public static bool IsUnexplodedBombs() //есть ли еще не взорванные взрывчатки
	{
		foreach (var b in allBombs)
		{
			if (b.gameObject.activeInHierarchy)
			{
				return true;
			}
		}

		return false;
	}

	public float GetPosition()
	{
		return _position;
	}

	public Vector2 GetPositionAndRotation()
	{
		return new Vector2(_position, _rotation);
	}

	/// <summary>
	/// Keeps the previous type when the asked type has no stock, and returns the type that is
	/// actually in effect.
	/// </summary>
	public static int SetNextType (int type) {
		if (GetCount((BOMB_TYPE)type) > 0) {
			_previousType = (BOMB_TYPE)type;
		}
		return (int)_previousType;
	}
	public static int GetNextType () { 
		BOMB_TYPE t = _previousType;
		// Falls back to the first type with stock, or NONE when all are used up, and Create then
		// returns null.
		if (GetCount(t) <= 0) {
			t = BOMB_TYPE.NONE;
			for (byte i = 0; i < (int)BOMB_TYPE.TOTAL; i++) {
				if (GetCount((BOMB_TYPE)i) > 0) {
					t = (BOMB_TYPE)i;
					break;
				}
			}
		}
		return (int)t;
	}
	public static BombClass Create() {
		return Create((BOMB_TYPE)GetNextType(), true);
	}
	public static BombClass Create(BOMB_TYPE type, bool needAdd) 
	{
		// Nothing is created and no stock is taken for NONE.
		if (type == BOMB_TYPE.NONE) {
			return null;
		}
		BombClass bomb = LevelGame.CreateBomb(type);
		bomb.name = "bomb_" + allBombs.Count.ToString("00");
		if (needAdd) AddBomb(bomb);
		DecCount(type);
		_previousType = type;	
		return bomb;
	}
	
	public bool IsOnBeam () {
		return _beam != null;
	}
	public BeamClass GetBeam () {
		return _beam;
	}
	
	public void SetTransform()
	{
		transform.parent = _beam.transform;
		transform.localPosition = new Vector3(0, _position, 0);
		// Pushed off the beam axis by half of beam width plus bomb thickness; for a 0.2 beam that
		// is (0.2 + 0.08) / 2 = 0.14.
		transform.localPosition += CONST.bombRotationPosition[_rotation] * (_beam.width + WIDTH) / 2;
		transform.localEulerAngles = new Vector3(0, CONST.bombRotation[_rotation], 0);
	}

	public BombClass ChangeType (BOMB_TYPE type) {
		// Same type: nothing is replaced and stock is left as is.
		if (type == this.type) return this;
		Sound.SetBomb(true);
		//create bomb
		BombClass newBomb = Create(type, false);
		// Marked as added without AddBomb because it takes the old bomb's slot in allBombs below.
		newBomb._isAdded = true;
		//restore state
		newBomb.name = name;
		newBomb._beamIndex = _beamIndex;
		newBomb._beam = GetBeam();
		newBomb._beam.bomb = newBomb;
		newBomb._position = _position;
		newBomb._rotation = _rotation;
		//set to place in list allBombs
		for(int i = 0; i < allBombs.Count; i++)
		{
			if (allBombs[i] == this) {
				IncCount(this.type);
				//DecCount(type) perform in Bomb.Create();
				allBombs[i] = newBomb;
				break;
			}
		}
		//set transform
		newBomb.SetTransform();
		//destroy old bomb
		GameObject.Destroy(gameObject);
		return newBomb;
	}
	
	public static BombClass ChangeBomb (BombClass oldBomb, BOMB_TYPE type) {
		return oldBomb.ChangeType(type);
	}

	public static BombClass GetBomb(Ray ray, bool mustMove = false) //получение выделенной взрывчатки
	{
		// Only hits closer than 100 units are picked.
		float minDistance = 100;
		
		BombClass pickedBomb = null;
		
		//ищем луч, попадающий в бомбу
		foreach(RaycastHit hit in Physics.RaycastAll(ray))
		{
			BombClass bomb = hit.collider.GetComponent<BombClass>();
			if (bomb != null && bomb.gameObject.activeInHierarchy && hit.distance < minDistance)
			{
				minDistance = hit.distance;
				pickedBomb = bomb;
			}
		}
		
		//если мы не попали по бомбе, то ищем по отклонению
		if (pickedBomb == null)
		{
			float maxValue = -1;
			foreach(var bomb in allBombs) //тупо по всем бомбам
			{
				// Dot of two unit vectors is the cosine of the angle off the ray; the bomb closest
				// to the ray's direction wins among those above PICK_BOMB_COEF.
				float value = Vector3.Dot(ray.direction, (bomb.transform.position - ray.origin).normalized);
				if (bomb.gameObject.activeInHierarchy && value > CONST.PICK_BOMB_COEF && value > maxValue) {
					maxValue = value;
					pickedBomb = bomb;
				}
			}
		}
		
		if (pickedBomb != null && mustMove)
			pickedBomb.Move(ray);
		
		return pickedBomb;
	}
	
	public void SetPosition(Vector3 hitPoint)
	{
		Vector2 pr = _beam.GetBombPositionAndRotation(hitPoint);
		_position = pr.x;
		_rotation = (int)pr.y;
		
		//set transform
		SetTransform();
	}

	//move bomb, return is bomb attached to beam
	public bool Move(Ray ray) //перемещение взрывчатки
	{
		float minDistance = 100;
		Vector3 hitPoint = Vector3.zero;
		BeamClass pickedBeam = null;

		// look for other balk
		foreach (RaycastHit hit in Physics.RaycastAll(ray)) {
			BeamClass beam = hit.collider.GetComponent<BeamClass>();

			if (beam != null && beam.type < BEAM_TYPE.UNBREAKABLE) {
				// A beam holds one bomb; the bomb's own beam is allowed so it can slide along it.
				if ((beam.bomb == null || beam == _beam) && hit.distance < minDistance) {
					minDistance = hit.distance;
					pickedBeam = beam;
					hitPoint = hit.point;
				}
			}
		}

		// A beam that cannot take a bomb at the hit point counts as no hit, so the bomb is taken
		// off its beam.
		return AttachToBeam((pickedBeam != null && pickedBeam.CanSetBombInPosition(hitPoint)) ? pickedBeam : null, hitPoint);
	}
	
	public bool AttachToBeam(BeamClass pickedBeam, Vector3 hitPoint) { //return is attached to beam
		//движем взрывчатку
		if (pickedBeam != null) {
			if (pickedBeam != _beam) {
				if (_beam != null) {
					_beam.bomb = null;
				}
				else {
					gameObject.SetActive(true);
				}
				Sound.SetBomb(true);
				_beam = pickedBeam;
				_beamIndex = _beam.index;
				_beam.bomb = this;
				transform.parent = _beam.transform;
			}
			SetPosition(hitPoint);
		}
		else {
			//если не налетели ни на одну балку, то удаляем взрывчатку
			if (_beam != null) {
				_beam.bomb = null;
				_beam = null;
				transform.parent = null;
				// The bomb is hidden, not destroyed: it stays in allBombs and in stock use, but
				// IsUnexplodedBombs and picking skip it.
				gameObject.SetActive(false);
			}
			return false;
		}
		return true;
	}
}
