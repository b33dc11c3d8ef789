// Device kinds the layout code switches on; only Android480x800 ships data.
public enum DEVICETYPE
{
	iPhone,
	iPhone4,
	iPhone5,
	iPad,
	Android320x480,
	Android480x800
}
