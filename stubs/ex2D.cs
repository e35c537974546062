// Stand-in for the ex2D sprite plug-in: it keeps what a sprite or text would show; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class exAtlas {}

public class exSprite : Component {
	public Vector2 scale = Vector2.one;
	public Color color = Color.white;
	public exAtlas atlas;
	public int index;

	public void SetSprite(exAtlas atlas, int index){
		this.atlas = atlas;
		this.index = index;
	}
}

public class exSpriteFont : Component {
	public string text = string.Empty;
}

public class exSpriteAnimClip {
	public class FrameInfo {
		public exAtlas atlas;
		public int index;
	}

	public List<FrameInfo> frameInfos = new List<FrameInfo>();
}

public class exSpriteAnimation : Component {
	public exSpriteAnimClip defaultAnimation;
}
