using System;

/// <summary>
/// Remembers the last weather so late subscribers get it straight away.
/// </summary>
internal sealed class WeatherNotifier
{
  private WeatherType _currentWeather;

  private event Action<WeatherType> OnWeatherChanged = delegate { };

  public void SetWeather(WeatherType weather)
  {
    this._currentWeather = weather;
    this.OnWeatherChanged(this._currentWeather);
  }

  public void Subscribe(Action<WeatherType> listener)
  {
    this.OnWeatherChanged += listener;
    // Every existing listener is also notified again, not only the new one.
    this.OnWeatherChanged(this._currentWeather);
  }

  public void Unsubscribe(Action<WeatherType> listener)
  {
    this.OnWeatherChanged -= listener;
  }
}
