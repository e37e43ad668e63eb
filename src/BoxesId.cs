/*
 * Where a tornado-scene box came from: lying on the ground or fallen from the sky.
 */
public enum BoxesId { OnGround, FromSky }
