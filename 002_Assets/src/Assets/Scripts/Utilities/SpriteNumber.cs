/*
 * Draws _number as a row of digit sprites made from the PartsSet prefab, next to a fixed meter
 * sprite created in Awake. Redrawing happens only when the value differs from the last drawn one.
 * The setter and LateUpdate both check this, so changes made straight to the serialized field are
 * picked up too. Digit sprites are created lazily, reused, and hidden when not needed.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteNumber : MonoBehaviour {
	
	[SerializeField]
	GameObject _prefabPartsSet;
	
	[SerializeField]
	int _number;
	public int Number {
		get {
			return _number;
		}
		set{
			_number = value;
			UpdateDisp();
		}
	}
	
	/// <summary>
	/// Starts at 0, so while _number is also 0 the first UpdateDisp returns early and no digit is
	/// drawn until the value changes.
	/// </summary>
	int _prevNumber;
	
	PartsSet _meterSprite;
	
	List<int> _numList = new List<int>();
	
	List<PartsSet> _sprites = new List<PartsSet>();
	
	void Awake () {
		GameObject tempObj = AppManager.Instantiate(_prefabPartsSet, gameObject, true);
		Helper.SetPos(tempObj, 0, 0, 0);
		_meterSprite = tempObj.GetComponent<PartsSet>();
		_meterSprite.SetParts(0, 133);
		UpdateDisp();
	}
	
	// Update is called once per frame
	void LateUpdate () {
		UpdateDisp();
	}
	
	void UpdateDisp () {
		if (_number == _prevNumber) {
			return;
		}
		Reset();
		// Digit i is the 10^i place, laid out right to left: the units digit sits at x -35 and the
		// tens at -67, each using part index 123 plus the digit.
		for (int i = 0; i < _numList.Count; i++) {
			if (i >= _sprites.Count) {
				GameObject tempObj = AppManager.Instantiate(_prefabPartsSet, gameObject, true);
				PartsSet partsSet = tempObj.GetComponent<PartsSet>();
				_sprites.Insert(i, partsSet);
			}
			if (_sprites[i] != null) {
				_sprites[i].gameObject.SetActive(true);
				Helper.SetPos(_sprites[i].gameObject, -32 * i - 35, 0, 0);
				_sprites[i].SetParts(0, 123 + _numList[i]);
			}
		}
		_prevNumber = _number;
	}
	
	void Reset () {
		_numList = AsNumberList();
		for (int i = 0; i < _sprites.Count; i++) {
			_sprites[i].gameObject.SetActive(i < _numList.Count);
		}
	}
	
	/// <summary>
	/// Returns digits least significant first and always at least one entry, so 0 gives [0] and 407
	/// gives [7, 0, 4].
	/// </summary>
	List<int> AsNumberList () {
		List<int> result = new List<int>();
		int counter = _number;
		int numberUnit = counter - counter / 10 * 10;
		result.Add(numberUnit);
		counter /= 10;
		while (counter > 0) {
			numberUnit = counter - counter / 10 * 10;
			result.Add(numberUnit);
			counter /= 10;
		}
		return result;
	}
	
}
