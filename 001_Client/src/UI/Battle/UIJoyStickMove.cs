/*
 * Battle joystick panel that finds its Joystick child on init and ends any stick movement on
 * release.
 */
using UnityEngine;
using config.skill;
using config.property;
using Cool;
using Cool.Share.Define;
using Cool.Share.Protocol;

namespace Cool
{
	public class UIJoyStickMove : UIBase
	{
		public UIJoyStickView JoyStickView
		{
			get;
			private set;
		}

		public override void OnInit()
		{
			base.OnInit();
			JoyStickView = FindChild<UIJoyStickView>("Joystick");			
		}				

		public override void Release()
		{
			base.Release();
			JoyStickView.OnMoveEnd();
		}
	}
}
