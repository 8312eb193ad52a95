// Stand-in for the Flurry analytics service on Android: it logs what it would send (see AnalyticsSystemEmpty).
public class AnalyticsSystemFlurry_Android : AnalyticsSystemEmpty
{
}
