using UnityEngine;
using System;

public class LocalMove : MonoBehaviour {
	
	/// <summary>
	/// The type of the move.
	/// </summary>
	public enum MoveType {
		Shake,
	}

	/// <summary>
	/// casted move type.
	/// </summary>
	public MoveType moveType;
	
	/// <summary>
	/// Rotation of moving area in Euler.
	/// </summary>
	public Vector3 rotationEuler;
	
	/// <summary>
	/// area rotation.
	/// </summary>
	private Quaternion rotation;
	
	/// <summary>
	/// The scales of moving.
	/// </summary>
	public Vector3 scales;
	
	/// <summary>
	/// The time cycle.
	/// </summary>
	public float timeCycle = 2f;
	
	/// <summary>
	/// The time position.
	/// </summary>
	private float timePosition;
		
	/// <summary>
	/// Sets the time position by Random at first. Default: true.
	/// </summary>
	public bool randomStart = true;
	
	/// <summary>
	/// Moving process starts when this script running first time.
	/// </summary>
	void Start () {
		if(randomStart) {
			timePosition = UnityEngine.Random.Range(0f, timeCycle);
		}
		Init();
	}
	
	/// <summary>
	/// Init is this instance.
	/// </summary>
	public void Init() {
		// Needs a parent. The rotation is fixed here, so later changes to the parent rotation or
		// rotationEuler apply only after Init runs again.
		rotation = transform.parent.rotation * Quaternion.Euler(rotationEuler);
	}

	void Update () {
	}
	
	/// <summary>
	/// Add moving functionality to transform.position. Add into required 'Update()'.
	/// </summary>
	public void AddLocalMove() {
		// percent stays within 0 to 1, and timeCycle must not be zero. For example, timeCycle 2
		// and timePosition 0.5 give 0.25, a quarter turn.
		float percent = timePosition / timeCycle;
		transform.position += GetPositionOffset(percent);
		timePosition += Time.deltaTime;
		if(timePosition > timeCycle) {
			timePosition -= timeCycle;
		}
	}
	
	/// <summary>
	/// Gets the position offset.
	/// </summary>
	/// <returns>The position offset.</returns>
	/// <param name="percent">Percent.</param>
	public Vector3 GetPositionOffset(float percent) {
		float radian = percent * Mathf.PI * 2;
		switch(moveType) {
		case MoveType.Shake:
			// Traces an ellipse with radii scales.x and scales.y, tilted by rotation. At percent
			// 0.25 the offset is (0, scales.y, 0) before rotation.
			return rotation * new Vector3(scales.x * Mathf.Cos(radian), scales.y *  Mathf.Sin(radian), 0);
		}
		return Vector3.zero;
	}
}
