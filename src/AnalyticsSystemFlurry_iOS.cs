// Stand-in for the Flurry analytics service on iOS: it logs what it would send (see AnalyticsSystemEmpty).
public class AnalyticsSystemFlurry_iOS : AnalyticsSystemEmpty
{
}
