<%@ WebService Language="C#" Class="Candle.Repository.RepositoryStrategiesService, Candle.Repository" %>
