/*
 * Toggle button that switches two object lists on or off, flipping each object or following a
 * shared flag.
 */
using UnityEngine;

public class ActivationButton : ClickableButton
{
	public bool _isActive;
	public bool _toggleIndividually;
	public GameObject[] _gameObjectsToActivate, _gameObjectsToDeActivate;

	public override void Clicked()
	{
		// Clicks in the first 0.8 s after a level loads, or during the cooldown, are ignored.
		if(Time.timeSinceLevelLoad < 0.8f || _waitingForTimer)
			return;
		NormalScale();
		_isActive = !_isActive;
		if(_gameObjectsToActivate != null && _gameObjectsToActivate.Length > 0)
		{
			for(int i = 0; i < _gameObjectsToActivate.Length; ++i)
			{
				GameObject GO = _gameObjectsToActivate[i];
				if(_toggleIndividually)
					GO.SetActiveRecursively(!GO.active);
				else
					GO.SetActiveRecursively(_isActive);
			}
		}

		if(_gameObjectsToDeActivate != null && _gameObjectsToDeActivate.Length > 0)
		{
			for(int i = 0; i < _gameObjectsToDeActivate.Length; ++i)
			{
				GameObject GO = _gameObjectsToDeActivate[i];
				if(_toggleIndividually)
					GO.SetActiveRecursively(!GO.active);
				else
					GO.SetActiveRecursively(!_isActive);
			}
		}
		_timer = 0;
		_waitingForTimer = true;
		// Resetting to false makes the next shared-flag click activate the first list and
		// deactivate the second again.
		_isActive = false;
	}
}
