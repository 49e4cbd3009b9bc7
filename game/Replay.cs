// The last frames of the match (positions and animation states), oldest first, for the goal replay.
public class Replay {

	const int MAX_FRAMES = 240;
	float[][] frames = new float[MAX_FRAMES][];
	int[][] anims = new int[MAX_FRAMES][];
	int first = 0;
	int count = 0;

	public Replay(float[] positionsAndDirections, int[] states){
		setFrame(positionsAndDirections, states);
	}

	public void setFrame(float[] positionsAndDirections, int[] states){
		int i = (first + count) % MAX_FRAMES;
		frames[i] = (float[])positionsAndDirections.Clone();
		anims[i] = (int[])states.Clone();
		if(count < MAX_FRAMES) count++;
		else first = (first + 1) % MAX_FRAMES;
	}

	public int size(){
		return count;
	}

	// Globals plays the buffer twice, so i may run past size().
	public float[] getFrame(int i){
		return frames[(first + i % count) % MAX_FRAMES];
	}

	public int[] getAnimState(int i){
		return anims[(first + i % count) % MAX_FRAMES];
	}
}
